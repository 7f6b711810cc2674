/*
 * Defines a set of device kinds as shared static instances, each carrying a string id, and gives
 * them value equality by that id. DeviceTypeId prefers an overridden InternalId and falls back to
 * the id passed to the internal constructor. Equality, hashing and both operators all work from
 * that resolved id. The All list gathers most of the instances so they can be enumerated.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Plugin
{
	/// <summary>
	///     The type of device the ProgramModule is for.
	/// </summary>
	[PublicAPI]
	public class DeviceType : IEquatable<DeviceType>
	{
		/// <summary>
		/// Set only by the internal constructor, and stays null for instances made through the
		/// protected constructor.
		/// </summary>
		private readonly string _deviceTypeId;

		/// <summary>
		/// Leaves the stored id null, so a subclass made this way has a null DeviceTypeId unless it
		/// overrides InternalId, and then hashes to 0.
		/// </summary>
		protected DeviceType()
		{}

		/// <summary>
		/// Stores the string as given with no check for null or empty, so two instances built from
		/// the same string compare equal.
		/// </summary>
		internal DeviceType(string deviceTypeId)
		{
			_deviceTypeId = deviceTypeId;
		}

		/// <summary>
		/// Refers to an ID required by the backend of the TST.
		/// </summary>
		public string DeviceTypeId => InternalId ?? _deviceTypeId;

		/// <summary>
		/// The identification code from Engineering. Corresponds to <see cref="DeviceTypeId"/>
		/// </summary>
		internal virtual string InternalId { get; }

		#region Equals

		/// <summary>
		/// Unlike the typed overload, this one demands the exact same runtime type, so a subclass
		/// instance never equals a base instance here even when their ids match.
		/// </summary>
		public override bool Equals(object? obj)
		{
			if (obj is null)
				return false;
			if(ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != this.GetType())
				return false;

			// The cast cannot fail because the runtime types matched above, and the typed overload
			// then compares ids.
			return Equals((DeviceType)obj);
		}


		/// <summary>
		/// Hashes the resolved id, which matches the id comparison in Equals, so equal instances
		/// share a hash and a null id hashes to 0.
		/// </summary>
		public override int GetHashCode()
		{
			// ReSharper disable once NonReadonlyMemberInGetHashCode
			return DeviceTypeId?.GetHashCode() ?? 0;
		}

		public bool Equals(DeviceType other)
		{
			if (other is null)
			    return false;
			if(ReferenceEquals(this, other))
				return true;
			// An ordinal, case-sensitive string comparison in which two null ids count as equal,
			// so "AirCircuitBreakers3WA" would not equal "AirCircuitBreakers3Wa".
			return DeviceTypeId == other.DeviceTypeId;
		}

		public static bool operator ==(DeviceType left, DeviceType right)
		{
			// Calls the static object.Equals, which returns true for two nulls and false when only
			// one side is null. Otherwise it calls the overridden Equals(object) with its runtime
			// type check.
			return Equals(left, right);
		}

		public static bool operator !=(DeviceType left, DeviceType right)
		{
			return !(left == right);
		}

		#endregion

		/// <summary>
		/// Each id is the string passed here, not the property name. Where the two differ, the
		/// string is what DeviceTypeId returns and what equality compares.
		/// </summary>
		public static DeviceType KeyPanel { get; } = new ("KeyPanel");
		public static DeviceType MoldedCaseCircuitBreakers3Va { get; } = new ("MoldedCaseCircuitBreakers3Va");
		public static DeviceType AirCircuitBreakers3Wa { get;  } = new ("AirCircuitBreakers3WA");
		public static DeviceType MotorStarter3Rm1 { get; } = new ("MotorStarter3RM1");
		public static DeviceType Dalrilin3SK { get;  } = new ("Dalrilin3SK");
		public static DeviceType PlantConfiguration { get; } = new ("PlantConfiguration");
		public static DeviceType S71500 { get; } = new ("S7_1500");
		public static DeviceType Et200Sp { get; } = new ("ET200_SP");
		public static DeviceType Et200Pro { get; } = new ("ET200_PRO");
		public static DeviceType OtherDevice { get; } = new ("OtherDevice");
		public static DeviceType S71500DriveController { get; } = new ("S7_1500_Drive_Controller");
		public static DeviceType SentronCircuitBreaker { get; } = new ("SentronCircuitBreaker");
		public static DeviceType SimocodeProS { get; } = new ("SimocodeProS");
		public static DeviceType SimocodeProV { get; } = new ("SimocodeProV");
		public static DeviceType Sinumerik808DAdvanced { get; } = new ("Sinumerik808DAdvanced");
		public static DeviceType Sinumerik828D { get; } = new ("Sinumerik828D");
		public static DeviceType SinumerikMc { get; } = new ("SinumerikMc");
		public static DeviceType SinumerikOne { get; } = new ("SinumerikOne");
		/// <summary>
		/// The id drops the prefix of the property name, so DeviceTypeId is "Contactor".
		/// </summary>
		public static DeviceType DalrilinContactor { get; } = new ("Contactor");
		public static DeviceType DalrilinElectronicOverloadRelay { get; } = new ("ElectronicOverloadRelay");
		public static DeviceType DalrilinHrcFuseSystems3Na { get; } = new ("HrcFuseSystems3NA");
		public static DeviceType ULFuseSystemsSentron { get; } = new ("ULFuseSystemsSentron");
		public static DeviceType DalrilinLoadFeeder { get; } = new ("LoadFeeder");
		public static DeviceType DalrilinMotorStarterProtector { get; } = new ("MotorStarterProtector");
		public static DeviceType DalrilinSoftStarter3RW30 { get; } = new("3RW30");
		public static DeviceType DalrilinSoftStarter3RW40 { get; } = new("3RW40");

		/// <summary>
		/// The instance is still constructed and compares normally. The attribute only makes the
		/// compiler warn where it is used.
		/// </summary>
		[Obsolete("No longer supported by TST")]
		public static DeviceType DalrilinSoftStarter3RW44 { get; } = new("3RW44");

		public static DeviceType DalrilinSoftStarter3RW50 { get; } = new("3RW50");
		public static DeviceType DalrilinSoftStarter3RW52 { get; } = new("3RW52");
		public static DeviceType DalrilinSoftStarter3RW55 { get; } = new("3RW55");
		public static DeviceType DalrilinThermalOverloadRelay { get; } = new ("ThermalOverloadRelay");
		public static DeviceType Dalrilin3RB2 { get; } = new("DALRILIN_3RB2");
		public static DeviceType Sentron5TY { get; } = new("Sentron5TY");
		public static DeviceType CylindricalFuses { get; } = new("CylindricalFuses");
		public static DeviceType SITORSemiconductorFuses { get; } = new ("SITORSemiconductorFuses");
		public static DeviceType Rcd { get; } = new ("Rcd");
		public static DeviceType SocketOutlets { get; } = new ("SocketOutlets");
		public static DeviceType NEOZEDFuseSystemsSentron { get; } = new ("NEOZEDFuseSystemsSentron");
		public static DeviceType SitopPowerSupply { get; } = new ("PowerSupply");
		public static DeviceType VacuumContactor_3TF6 { get; } = new ("VacuumContactor_3TF6");
		/// <summary>
		/// The id is "Drives", which differs from the property name.
		/// </summary>
		public static DeviceType FrequencyConverter { get; } = new("Drives");
		public static DeviceType SwitchDisconnector3LD { get; } = new("SwitchDisconnector3LD");
		public static DeviceType DalrilinActConfigurator { get; } = new("DalrilinActConfigurator");
		/// <summary>
		/// This is the last entry, and the All list below reads these properties during static
		/// initialization.
		/// </summary>
		public static DeviceType SimocodeMCP { get; } = new("SimocodeMCP");

		/// <summary>
		/// Static initializers run in textual order, so this list must stay below every entry it
		/// names, or it would hold nulls. DalrilinSoftStarter3RW44 is not listed.
		/// </summary>
		public static IEnumerable<DeviceType> All { get; } = new[]
		{
			KeyPanel,
			MoldedCaseCircuitBreakers3Va,
			AirCircuitBreakers3Wa,
			MotorStarter3Rm1,
			Dalrilin3SK,
			PlantConfiguration,
			S71500,
			Et200Sp,
			Et200Pro,
			OtherDevice,
			S71500DriveController,
			SentronCircuitBreaker,
			SimocodeProS,
            SimocodeProV,
            Sinumerik808DAdvanced,
			Sinumerik828D,
			SinumerikMc,
			SinumerikOne,
			DalrilinContactor,
			DalrilinElectronicOverloadRelay,
			DalrilinHrcFuseSystems3Na,
			ULFuseSystemsSentron,
			DalrilinLoadFeeder,
			DalrilinMotorStarterProtector,
			DalrilinSoftStarter3RW30,
			DalrilinSoftStarter3RW40,
			DalrilinSoftStarter3RW50,
			DalrilinSoftStarter3RW52,
			DalrilinSoftStarter3RW55,
			DalrilinThermalOverloadRelay,
			Dalrilin3RB2,
			Sentron5TY,
			CylindricalFuses,
			SITORSemiconductorFuses,
			Rcd,
			SocketOutlets,
			NEOZEDFuseSystemsSentron,
			SitopPowerSupply,
			VacuumContactor_3TF6,
			FrequencyConverter,
			SwitchDisconnector3LD,
			DalrilinActConfigurator,
			SimocodeMCP
		};
	}
}
