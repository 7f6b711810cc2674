/*
 * Holds the outcome of each limit check for a planetary gearbox, each as an optional
 * DetailedRangeLimitResult, plus optional lifetime results, and folds their statuses into overall
 * states. Every constructor funnels into the nine-limit constructor, which sets LifetimeResults to
 * null. The ten-argument constructor then overwrites that value in its own body. SumState and
 * PlanetarySpecialState build a list of statuses and hand it to SumStateCalculator.GetSumState,
 * putting a default status in place of each absent result. Equality, hashing and serialization all
 * cover the same ten properties, and the serialization constructor reads back the same keys that
 * GetObjectData writes.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.GearedMotor
{
	[Serializable]
	public class PlanetaryGearboxDetailsResults : EqualityComparerBase<PlanetaryGearboxDetailsResults>, ISerializable
	{
		/// <summary>
		/// Passes ten nulls, so the call resolves to the ten-argument constructor. Every result and
		/// LifetimeResults start absent, and SumState then sees five Ok and five Irrelevant
		/// defaults.
		/// </summary>
		public PlanetaryGearboxDetailsResults() : this(null, null, null, null, null, null, null, null, null, null) { }

		/// <summary>
		/// Sets the nine limit results. LifetimeResults is reset to null here, so an instance built
		/// through this overload alone carries no lifetime data.
		/// </summary>
		public PlanetaryGearboxDetailsResults(
			DetailedRangeLimitResult? maxTorqueUtilization,
			DetailedRangeLimitResult? outputTorque,
			DetailedRangeLimitResult? outputTorqueEmergencyOff,
			DetailedRangeLimitResult? inputSpeed,
			DetailedRangeLimitResult? inputSpeedThermal,
			DetailedRangeLimitResult? estimatedOperationTime,
			DetailedRangeLimitResult? leverArm,
			DetailedRangeLimitResult? maxRadialForce,
			DetailedRangeLimitResult? maxTiltingTorque)
		{
			MaxTorqueUtilization = maxTorqueUtilization;
			OutputTorque = outputTorque;
			OutputTorqueEmergencyOff = outputTorqueEmergencyOff;
			InputSpeed = inputSpeed;
			EstimatedOperationTime = estimatedOperationTime;
			InputSpeedThermal = inputSpeedThermal;
			LeverArm = leverArm;
			MaxRadialForce = maxRadialForce;
			MaxTiltingTorque = maxTiltingTorque;
			LifetimeResults = null;
		}

		/// <summary>
		/// Runs the nine-limit constructor first. Its null assignment to LifetimeResults is then
		/// replaced by the passed value in this body.
		/// </summary>
		public PlanetaryGearboxDetailsResults(
			DetailedRangeLimitResult? maxTorqueUtilization,
			DetailedRangeLimitResult? outputTorque,
			DetailedRangeLimitResult? outputTorqueEmergencyOff,
			DetailedRangeLimitResult? inputSpeed,
			DetailedRangeLimitResult? inputSpeedThermal,
			DetailedRangeLimitResult? estimatedOperationTime,
			DetailedRangeLimitResult? leverArm,
			DetailedRangeLimitResult? maxRadialForce,
			DetailedRangeLimitResult? maxTiltingTorque,
			GearboxLifetimeResults? lifetimeResults) :
			this(maxTorqueUtilization, outputTorque, outputTorqueEmergencyOff, inputSpeed, inputSpeedThermal, estimatedOperationTime, leverArm, maxRadialForce, maxTiltingTorque)
		{
			LifetimeResults = lifetimeResults;
		}

		/// <summary>
		/// Copies the nine limit results of otherDetails and attaches new lifetime results. A null
		/// otherDetails passes through the ?. operator and leaves all nine limits null, so new
		/// PlanetaryGearboxDetailsResults(null, lifetime) keeps only the lifetime results.
		/// </summary>
		public PlanetaryGearboxDetailsResults(
			PlanetaryGearboxDetailsResults otherDetails, 
			GearboxLifetimeResults? lifetimeResults) :
			this(
				otherDetails?.MaxTorqueUtilization,
				otherDetails?.OutputTorque,
				otherDetails?.OutputTorqueEmergencyOff,
				otherDetails?.InputSpeed,
				otherDetails?.InputSpeedThermal,
				otherDetails?.EstimatedOperationTime,
				otherDetails?.LeverArm,
				otherDetails?.MaxRadialForce,
				otherDetails?.MaxTiltingTorque,
				lifetimeResults)
		{
		}

		/// <summary>
		/// Deserialization constructor. Each property is read under its own nameof key, so renaming
		/// a property changes the stored key, and GetObjectData has to match it.
		/// </summary>
		public PlanetaryGearboxDetailsResults(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			MaxTorqueUtilization = (DetailedRangeLimitResult?)info.GetValue(nameof(MaxTorqueUtilization), typeof(DetailedRangeLimitResult));
			OutputTorque = (DetailedRangeLimitResult?)info.GetValue(nameof(OutputTorque), typeof(DetailedRangeLimitResult));
			OutputTorqueEmergencyOff = (DetailedRangeLimitResult?)info.GetValue(nameof(OutputTorqueEmergencyOff), typeof(DetailedRangeLimitResult));
			InputSpeed = (DetailedRangeLimitResult?)info.GetValue(nameof(InputSpeed), typeof(DetailedRangeLimitResult));
			InputSpeedThermal = (DetailedRangeLimitResult?)info.GetValue(nameof(InputSpeedThermal), typeof(DetailedRangeLimitResult));
			EstimatedOperationTime = (DetailedRangeLimitResult?)info.GetValue(nameof(EstimatedOperationTime), typeof(DetailedRangeLimitResult));
			LeverArm = (DetailedRangeLimitResult?)info.GetValue(nameof(LeverArm), typeof(DetailedRangeLimitResult));
			MaxRadialForce = (DetailedRangeLimitResult?)info.GetValue(nameof(MaxRadialForce), typeof(DetailedRangeLimitResult));
			MaxTiltingTorque = (DetailedRangeLimitResult?)info.GetValue(nameof(MaxTiltingTorque), typeof(DetailedRangeLimitResult));
			LifetimeResults = (GearboxLifetimeResults?)info.GetValue(nameof(LifetimeResults), typeof(GearboxLifetimeResults));
		}

		public DetailedRangeLimitResult? MaxTorqueUtilization { get; }
		public DetailedRangeLimitResult? OutputTorque { get; }
		public DetailedRangeLimitResult? OutputTorqueEmergencyOff { get; }
		public DetailedRangeLimitResult? InputSpeed { get; }
		public DetailedRangeLimitResult? InputSpeedThermal { get; }
		public DetailedRangeLimitResult? EstimatedOperationTime { get; }
		public DetailedRangeLimitResult? LeverArm { get; }
		public DetailedRangeLimitResult? MaxRadialForce { get; }
		public DetailedRangeLimitResult? MaxTiltingTorque { get; }
		public GearboxLifetimeResults? LifetimeResults { get; }

		/// <summary>
		/// A missing speed or torque result counts as Ok, while a missing operation time, lever
		/// arm, radial force, tilting torque or lifetime result counts as Irrelevant. For example,
		/// an instance with only OutputTorque set passes that status, four Ok entries and five
		/// Irrelevant entries to the calculator.
		/// </summary>
		public ValidationResult SumState
		{
			get
			{
				var states = new List<ValidationResult>
				{
					MaxTorqueUtilization?.Status ?? ValidationResult.Ok,
					OutputTorque?.Status ?? ValidationResult.Ok,
					OutputTorqueEmergencyOff?.Status ?? ValidationResult.Ok,
					InputSpeed?.Status ?? ValidationResult.Ok,
					InputSpeedThermal?.Status ?? ValidationResult.Ok,
					EstimatedOperationTime?.Status ?? ValidationResult.Irrelevant,
					LeverArm?.Status ?? ValidationResult.Irrelevant,
					MaxRadialForce?.Status ?? ValidationResult.Irrelevant,
					MaxTiltingTorque?.Status ?? ValidationResult.Irrelevant,
					LifetimeResults?.SumState ?? ValidationResult.Irrelevant
				};
				return SumStateCalculator.GetSumState(states);
			}
		}

		/// <summary>
		/// Combines only a subset of the checks: thermal input speed, lever arm, radial force,
		/// tilting torque and the lifetime sum state. It uses the same null defaults as SumState.
		/// </summary>
		public ValidationResult PlanetarySpecialState
		{
			get
			{
				var states = new List<ValidationResult>
				{
					InputSpeedThermal?.Status ?? ValidationResult.Ok,
					LeverArm?.Status ?? ValidationResult.Irrelevant,
					MaxRadialForce?.Status ?? ValidationResult.Irrelevant,
					MaxTiltingTorque?.Status ?? ValidationResult.Irrelevant,
					LifetimeResults?.SumState ?? ValidationResult.Irrelevant
				};
				return SumStateCalculator.GetSumState(states);
			}
		}

		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj is not PlanetaryGearboxDetailsResults other)
			{
				return false;
			}

			// Compares member by member with each type's default equality comparer, so two null
			// properties count as equal.
			return EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(MaxTorqueUtilization, other.MaxTorqueUtilization)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(OutputTorque, other.OutputTorque)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(OutputTorqueEmergencyOff, other.OutputTorqueEmergencyOff)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(InputSpeed, other.InputSpeed)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(InputSpeedThermal, other.InputSpeedThermal)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(EstimatedOperationTime, other.EstimatedOperationTime)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(LeverArm, other.LeverArm)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(MaxRadialForce, other.MaxRadialForce)
				&& EqualityComparer<DetailedRangeLimitResult?>.Default.Equals(MaxTiltingTorque, other.MaxTiltingTorque)
				&& EqualityComparer<GearboxLifetimeResults?>.Default.Equals(LifetimeResults, other.LifetimeResults);
		}

		public override int GetHashCode()
		{
			// Hashes the same ten properties that Equals compares, so equal instances produce
			// equal hash codes.
			var hash = new HashCode();
			hash.Add(MaxTorqueUtilization);
			hash.Add(OutputTorque);
			hash.Add(OutputTorqueEmergencyOff);
			hash.Add(InputSpeed);
			hash.Add(InputSpeedThermal);
			hash.Add(EstimatedOperationTime);
			hash.Add(LeverArm);
			hash.Add(MaxRadialForce);
			hash.Add(MaxTiltingTorque);
			hash.Add(LifetimeResults);
			return hash.ToHashCode();
		}

		/// <summary>
		/// Writes each property under its nameof key with its declared type. The keys and types
		/// must match what the deserialization constructor reads.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(nameof(MaxTorqueUtilization), MaxTorqueUtilization, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(OutputTorque), OutputTorque, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(OutputTorqueEmergencyOff), OutputTorqueEmergencyOff, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(InputSpeed), InputSpeed, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(InputSpeedThermal), InputSpeedThermal, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(EstimatedOperationTime), EstimatedOperationTime, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(LeverArm), LeverArm, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(MaxRadialForce), MaxRadialForce, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(MaxTiltingTorque), MaxTiltingTorque, typeof(DetailedRangeLimitResult));
			info.AddValue(nameof(LifetimeResults), LifetimeResults, typeof(GearboxLifetimeResults));
		}

		/// <summary>
		/// The interface entry point rejects a null info before it delegates to the public
		/// GetObjectData.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			GetObjectData(info, context);
		}
	}
}
