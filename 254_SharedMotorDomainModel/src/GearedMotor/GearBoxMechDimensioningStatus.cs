/*
 * Records the outcome of each mechanical check on a gearbox as a ValidationResult, and combines
 * chosen outcomes into two aggregate results through SumStateCalculator. Nine results have private
 * setters, so whichever constructor builds the object fixes them. The two aggregates are
 * recomputed each time they are read. The constructors first set the four non-hydra checks, either
 * all to one value or from separate arguments, and then set the five hydra-related results from a
 * default value or from a HydraResult. GetObjectData and the serialization constructor use the
 * same nine key names, and Equals and GetHashCode cover the same eleven values.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Motor.DomainModel.GearedMotor.Hydra;

namespace Shared.Motor.DomainModel.GearedMotor
{
	/// <summary>
	/// Custom serialization writes each stored result under its property name. The two computed
	/// aggregates are not written; after reading they are rebuilt from the stored results.
	/// </summary>
	[Serializable]
	public sealed class GearBoxMechDimensioningStatus : EqualityComparerBase<GearBoxMechDimensioningStatus>, ISerializable
	{
		public ValidationResult Ok_Gear_Torque_Max_Mechanic { get; private set; }

		public ValidationResult Ok_Gear_Torque_Max_Emergency_Off { get; private set; }

		public ValidationResult Ok_Gear_Speed_Max { get; private set; }

		public ValidationResult Ok_Planetary_Specialties { get; private set; }

		/// <summary>
		/// Every constructor except the serialization one sets both bearing lifetime results to
		/// Irrelevant. The serialization constructor restores whatever value was written.
		/// </summary>
		public ValidationResult Ok_Gear_BearingLifetime { get; private set; }

		public ValidationResult Ok_Gear_BearingLifetimeOutputShaft { get; private set; }

		public ValidationResult Ok_Gear_MechanicalUtilization { get; private set; }

		public ValidationResult Ok_Gear_MechanicalUtilizationOutputShaft { get; private set; }

		public ValidationResult Ok_Gear_ThermalUtilization { get; private set; }

		/// <summary>
		/// Combines six of the stored results. The output-shaft mechanical utilization and both
		/// bearing lifetime results are left out, so they never affect this value.
		/// </summary>
		public ValidationResult Ok_LoadGearBox => SumStateCalculator.GetSumState(new List<ValidationResult>(new[]
		{
			Ok_Gear_Speed_Max,
			Ok_Gear_Torque_Max_Mechanic,
			Ok_Planetary_Specialties,
			Ok_Gear_ThermalUtilization,
			Ok_Gear_MechanicalUtilization,
			Ok_Gear_Torque_Max_Emergency_Off
		}));

		/// <summary>
		/// Uses the same inputs as Ok_LoadGearBox plus the output-shaft mechanical utilization. The
		/// bearing lifetime results are still left out. The value is built on every access, so it
		/// always follows the current stored values.
		/// </summary>
		public ValidationResult SumState => SumStateCalculator.GetSumState(new List<ValidationResult>
		{
			Ok_Gear_Speed_Max,
			Ok_Gear_Torque_Max_Mechanic,
			Ok_Planetary_Specialties,
			Ok_Gear_MechanicalUtilization,
			Ok_Gear_MechanicalUtilizationOutputShaft,
			Ok_Gear_ThermalUtilization,
			Ok_Gear_Torque_Max_Emergency_Off
		});

		/// <summary>
		/// Every check starts as Unknown, except the three results that InitHydraValidationResults
		/// always sets to Irrelevant.
		/// </summary>
		public GearBoxMechDimensioningStatus()
		{
			InitValidationResults(ValidationResult.Unknown);
		}

		/// <summary>
		/// Example: passing Ok gives Ok for speed, both torques, planetary, mechanical utilization
		/// and thermal utilization. Both bearing lifetimes and the output-shaft mechanical
		/// utilization become Irrelevant.
		/// </summary>
		public GearBoxMechDimensioningStatus(ValidationResult validationResult)
		{
			InitValidationResults(validationResult);
		}

		/// <summary>
		/// The last argument only feeds mechanical and thermal utilization. The bearing lifetimes
		/// and the output-shaft utilization become Irrelevant whatever that argument is.
		/// </summary>
		public GearBoxMechDimensioningStatus(ValidationResult okTorqueMaxMechanic, ValidationResult okTorqueMaxEmergencyOff, ValidationResult okSpeedMax, ValidationResult okPlanetary, ValidationResult hydraDefaultValidationResults)
		{
			Ok_Gear_Speed_Max = okSpeedMax;
			Ok_Gear_Torque_Max_Mechanic = okTorqueMaxMechanic;
			Ok_Gear_Torque_Max_Emergency_Off = okTorqueMaxEmergencyOff;
			Ok_Planetary_Specialties = okPlanetary;
			InitHydraValidationResults(hydraDefaultValidationResults);
		}

		/// <summary>
		/// These key strings must match the ones written in GetObjectData. Renaming a key on either
		/// side stops data written with the old name from being read back.
		/// </summary>
		public GearBoxMechDimensioningStatus(SerializationInfo info, StreamingContext context)
		{
			Ok_Gear_Torque_Max_Mechanic = StateSerializer.Deserialize(info, context, "Ok_Gear_Torque_Max_Mechanic");
			Ok_Gear_Torque_Max_Emergency_Off = StateSerializer.Deserialize(info, context, "Ok_Gear_Torque_Max_Emergency_Off");
			Ok_Gear_Speed_Max = StateSerializer.Deserialize(info, context, "Ok_Gear_Speed_Max");
			Ok_Planetary_Specialties = StateSerializer.Deserialize(info, context, "Ok_Planetary_Specialties");
			Ok_Gear_ThermalUtilization = StateSerializer.Deserialize(info, context, "Ok_Gear_ThermalUtilization");
			Ok_Gear_MechanicalUtilization = StateSerializer.Deserialize(info, context, "Ok_Gear_MechanicalUtilization");
			Ok_Gear_MechanicalUtilizationOutputShaft = StateSerializer.Deserialize(info, context, "Ok_Gear_MechanicalUtilizationOutputShaft");
			Ok_Gear_BearingLifetime = StateSerializer.Deserialize(info, context, "Ok_Gear_BearingLifetime");
			Ok_Gear_BearingLifetimeOutputShaft = StateSerializer.Deserialize(info, context, "Ok_Gear_BearingLifetimeOutputShaft");
		}

		/// <summary>
		/// Unlike the other constructors, this one can take the output-shaft mechanical utilization
		/// from a HydraResult. A null hydraResult leaves the three utilization results Unknown, and
		/// both bearing lifetimes are Irrelevant in every case. okSlidingBearing is stored as
		/// Ok_Planetary_Specialties.
		/// </summary>
		public GearBoxMechDimensioningStatus(ValidationResult okTorqueMaxMechanic, ValidationResult okTorqueMaxEmergencyOff, ValidationResult okSpeedMax, ValidationResult okSlidingBearing,
			HydraResult hydraResult)
		{
			Ok_Gear_Speed_Max = okSpeedMax;
			Ok_Gear_Torque_Max_Mechanic = okTorqueMaxMechanic;
			Ok_Gear_Torque_Max_Emergency_Off = okTorqueMaxEmergencyOff;
			Ok_Planetary_Specialties = okSlidingBearing;
			Ok_Gear_BearingLifetime = ValidationResult.Irrelevant;
			Ok_Gear_BearingLifetimeOutputShaft = ValidationResult.Irrelevant;
			Ok_Gear_MechanicalUtilization = hydraResult?.Ok_MechanicalUtilization ?? ValidationResult.Unknown;
			Ok_Gear_MechanicalUtilizationOutputShaft = hydraResult?.Ok_MechanicalUtilizationOutputShaft ?? ValidationResult.Unknown;
			Ok_Gear_ThermalUtilization = hydraResult?.Ok_ThermalUtilization ?? ValidationResult.Unknown;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A null info is rejected with an ArgumentNullException that names the parameter,
			// before any AddValue call is made.
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info), @"serialization info is null");
			}

			// Each value is stored with its runtime type. These nine keys are exactly the ones the
			// serialization constructor reads back.
			info.AddValue("Ok_Gear_Torque_Max_Mechanic", Ok_Gear_Torque_Max_Mechanic, Ok_Gear_Torque_Max_Mechanic.GetType());
			info.AddValue("Ok_Gear_Torque_Max_Emergency_Off", Ok_Gear_Torque_Max_Emergency_Off, Ok_Gear_Torque_Max_Emergency_Off.GetType());
			info.AddValue("Ok_Gear_Speed_Max", Ok_Gear_Speed_Max, Ok_Gear_Speed_Max.GetType());
			info.AddValue("Ok_Planetary_Specialties", Ok_Planetary_Specialties, Ok_Planetary_Specialties.GetType());
			info.AddValue("Ok_Gear_BearingLifetime", Ok_Gear_BearingLifetime, Ok_Gear_BearingLifetime.GetType());
			info.AddValue("Ok_Gear_BearingLifetimeOutputShaft", Ok_Gear_BearingLifetimeOutputShaft, Ok_Gear_BearingLifetimeOutputShaft.GetType());
			info.AddValue("Ok_Gear_MechanicalUtilization", Ok_Gear_MechanicalUtilization, Ok_Gear_MechanicalUtilization.GetType());
			info.AddValue("Ok_Gear_MechanicalUtilizationOutputShaft", Ok_Gear_MechanicalUtilizationOutputShaft, Ok_Gear_MechanicalUtilizationOutputShaft.GetType());
			info.AddValue("Ok_Gear_ThermalUtilization", Ok_Gear_ThermalUtilization, Ok_Gear_ThermalUtilization.GetType());
		}

		/// <summary>
		/// Copies the four direct results and passes the utilization results through a HydraResult
		/// whose first seven arguments are null. The copy is therefore built by the HydraResult
		/// constructor, not by assigning fields.
		/// </summary>
		public GearBoxMechDimensioningStatus Clone()
		{
			var hydraResult = new HydraResult(null, null, null, null, null, null, null, Ok_Gear_BearingLifetime, Ok_Gear_BearingLifetimeOutputShaft,
				Ok_Gear_MechanicalUtilization, Ok_Gear_MechanicalUtilizationOutputShaft, Ok_Gear_ThermalUtilization);
			return new GearBoxMechDimensioningStatus(Ok_Gear_Torque_Max_Mechanic, Ok_Gear_Torque_Max_Emergency_Off, Ok_Gear_Speed_Max, Ok_Planetary_Specialties, hydraResult);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (!(obj is GearBoxMechDimensioningStatus other))
			{
				return false;
			}

			// Compares every stored result and then both aggregates. GetHashCode mixes the same
			// values in the same order, so objects that are equal here get the same hash.
			return Ok_Gear_Torque_Max_Mechanic == other.Ok_Gear_Torque_Max_Mechanic
			       && Ok_Gear_Torque_Max_Emergency_Off == other.Ok_Gear_Torque_Max_Emergency_Off
				   && Ok_Gear_Speed_Max == other.Ok_Gear_Speed_Max
			       && Ok_Planetary_Specialties == other.Ok_Planetary_Specialties
				   && Ok_Gear_BearingLifetime == other.Ok_Gear_BearingLifetime
				   && Ok_Gear_BearingLifetimeOutputShaft == other.Ok_Gear_BearingLifetimeOutputShaft
				   && Ok_Gear_MechanicalUtilization == other.Ok_Gear_MechanicalUtilization
				   && Ok_Gear_MechanicalUtilizationOutputShaft == other.Ok_Gear_MechanicalUtilizationOutputShaft
			       && Ok_Gear_ThermalUtilization == other.Ok_Gear_ThermalUtilization
			       && Ok_LoadGearBox == other.Ok_LoadGearBox
			       && SumState == other.SumState;
		}

		public override int GetHashCode()
		{
			// If the multiply-add chain overflows, the value wraps around instead of throwing.
			unchecked
			{
				int hashCode = (int)-1427346294;
				hashCode = hashCode * -1521134295 + Ok_Gear_Torque_Max_Mechanic.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Gear_Torque_Max_Emergency_Off.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Gear_Speed_Max.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Planetary_Specialties.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Gear_BearingLifetime.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Gear_BearingLifetimeOutputShaft.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Gear_MechanicalUtilization.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Gear_MechanicalUtilizationOutputShaft.GetHashCode();
				hashCode = hashCode * -1521134295 + Ok_Gear_ThermalUtilization.GetHashCode();
				// The aggregates are recomputed here, so each hash call runs SumStateCalculator
				// twice.
				hashCode = hashCode * -1521134295 + Ok_LoadGearBox.GetHashCode();
				hashCode = hashCode * -1521134295 + SumState.GetHashCode();
				return hashCode;
			}
		}

		/// <summary>
		/// Sets the four non-hydra results to the given value and leaves the other five to
		/// InitHydraValidationResults.
		/// </summary>
		private void InitValidationResults(ValidationResult validationResult)
		{
			Ok_Gear_Speed_Max = validationResult;
			Ok_Gear_Torque_Max_Mechanic = validationResult;
			Ok_Gear_Torque_Max_Emergency_Off = validationResult;
			Ok_Planetary_Specialties = validationResult;
			InitHydraValidationResults(validationResult);
		}

		/// <summary>
		/// Only mechanical and thermal utilization take the given value. Both bearing lifetimes and
		/// the output-shaft utilization are always set to Irrelevant.
		/// </summary>
		private void InitHydraValidationResults(ValidationResult validationResult)
		{
			Ok_Gear_BearingLifetime = ValidationResult.Irrelevant;
			Ok_Gear_BearingLifetimeOutputShaft = ValidationResult.Irrelevant;
			Ok_Gear_MechanicalUtilization = validationResult;
			Ok_Gear_MechanicalUtilizationOutputShaft = ValidationResult.Irrelevant;
			Ok_Gear_ThermalUtilization = validationResult;
		}
	}
}
