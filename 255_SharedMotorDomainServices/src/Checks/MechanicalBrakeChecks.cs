namespace Shared.Motor.DomainServices.Checks
{
	using Siemens.Sizer.Significance;
	using Shared.Common.DomainModel.Commons;
	using Shared.Common.DomainModel.Commons.Enums;
	using Shared.Common.DomainModel.Commons.Load;
	using Shared.Motor.DomainModel.MechanicalBrake;
	using Shared.Motor.DomainModel.ProductData;
	using Shared.Motor.DomainServices.BrakeCalculations;
	using System.Collections.Generic;

	/// <summary>
	/// Helper class for checks of mechanical brakes.
	/// </summary>
	public static class MechanicalBrakeChecks
	{
		/// <summary>
		/// Gets the Mechanical Brake Dimensioning Data (including the check status and the catalog data)
		/// </summary>
		/// <param name="mechanicalModelData">Mechanical model data.</param>
		/// <param name="gearBox">Gear box (needed for calculations). Can be null.</param>
		/// <param name="motorRatedTorque">Rated torque of the motor.</param>
		/// <param name="motorStallTorque">Stall torque of the motor.</param>
		/// <param name="motorInertia">Inertia of the motor</param>
		/// <param name="mechanicalBrakeCatalogData">Data dependent on selected mechanical brake product.</param>
		/// <param name="loadPoints">Load points representing a load cycle.</param>
		/// <param name="distancePerRotation">Distance per rotation (needed to evaluate brake).</param>
		/// <param name="hasBrakeSuitabilityPerformed"><c>true</c> if brake suitability calculation has been performed.</param>
		/// <param name="isMechanicalSystemAvailable">There is a mechanical system available for the motor.</param>
		/// <param name="withEmergencyCheck"><c>true</c> perform emergency check</param>
		/// <returns>Mechanical brake dimensioning data.</returns>
		public static MechanicalBrakeDimensioningData GetMechanicalBrakeDimensioningData(
			MechanicalModelData mechanicalModelData,
			GearBoxMechanicalData gearBox,
			SZDouble motorRatedTorque,
			SZDouble? motorStallTorque,
			SZDouble motorInertia,
			MechanicalBrakeCatalogData mechanicalBrakeCatalogData,
			IReadOnlyList<ILoadPoint4MaxValues> loadPoints,
			double? distancePerRotation,
			bool hasBrakeSuitabilityPerformed,
			bool isMechanicalSystemAvailable,
			bool withEmergencyCheck)
		{
			// Get calculation result for mechanical brake
			double gearBoxRatio = gearBox?.Ratio ?? 1;
			// Without a gearbox the ratio defaults to 1, the added inertia to 0 and the allowed
			// emergency-stop output torque to double.MaxValue, so the brake is evaluated as if
			// coupled directly to the load with no gearbox torque cap.
			double gearBoxInertia = gearBox?.Inertia.Value ?? 0;
			double maxAllowedGearBoxOutputTorque = gearBox?.OutputTorqueEmergencyStop.Value ?? double.MaxValue;
			// The gearbox inertia is added to the motor inertia because both sit on the brake side
			// and have to be stopped by the brake.
			double drivingInertiaReferringToBrakeSide = motorInertia.Value + gearBoxInertia;
			// A missing distance per rotation falls back to 1, so results that depend on it are
			// per motor revolution rather than per unit of travel.
			double distancePerMotorRotation = distancePerRotation ?? 1;

			MechanicalBrakeCalculationResult mechanicalBrakeCalculationResult = MechanicalBrakeCalculations.CalculateMechanicalBraking(
				mechanicalModelData, mechanicalBrakeCatalogData, loadPoints, motorRatedTorque.Value, motorStallTorque?.Value, gearBoxRatio,
				maxAllowedGearBoxOutputTorque, drivingInertiaReferringToBrakeSide, distancePerMotorRotation, isMechanicalSystemAvailable, withEmergencyCheck);

			// The status is derived from the calculation result only, so the calculation must run
			// first; the sinusoidal flag is passed along so the check can skip emergency
			// evaluation.
			MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus = CheckMechanicalBrakeAgainstLoad(
				mechanicalBrakeCalculationResult,
				hasBrakeSuitabilityPerformed,
				isMechanicalSystemAvailable,
				mechanicalModelData.IsTorqueSinusoidal);

			return new MechanicalBrakeDimensioningData(
				mechanicalBrakeCalculationResult,
				mechanicalBrakeCheckStatus,
				mechanicalBrakeCatalogData);
		}

		/// <summary>
		/// Checks a mechanical brake against the load requirements
		/// </summary>
		/// <param name="calculationResult">The mechanical brake calculation result.</param>
		/// <param name="brakeSuitabilityPerformed"><c>true</c> if brake suitability calculation has been performed.</param>
		/// <param name="mechanicalSystemAvailable">There is a mechanical system available for the motor.</param>
		/// <param name="isTorqueSinusoidal">Torque characteristic is sinusoidal.</param>
		/// <returns>The status of the mechanical brake</returns>
		public static MechanicalBrakeCheckStatus CheckMechanicalBrakeAgainstLoad(
			MechanicalBrakeCalculationResult calculationResult,
			bool brakeSuitabilityPerformed,
			bool mechanicalSystemAvailable,
			bool isTorqueSinusoidal)
		{
			// Abort checks if no results are available
			if (calculationResult == null)
			{
				// A null result yields the short status form with Irrelevant, as do the checks
				// deliberately skipped below.
				return new MechanicalBrakeCheckStatus(ValidationResult.Irrelevant, brakeSuitabilityPerformed, isTorqueSinusoidal);
			}

			// Abort checks, if mechanical system is not available yet - TORQUMECHANIKA is needed
			// Abort checks, if drive signal is sinusoidal, no emergency stop supported
			if (!mechanicalSystemAvailable || isTorqueSinusoidal)
			{
				// Every sub-status is Irrelevant here, including the gravitational torque check,
				// because emergency-stop evaluation is not supported for sinusoidal torque or
				// without a mechanical system.
				return new MechanicalBrakeCheckStatus(
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					brakeSuitabilityPerformed,
					isTorqueSinusoidal);
			}

			// Strictly greater is required: a gravitational torque equal to the limit fails.
			ValidationResult torqueStatusRes = calculationResult.GravitationalTorqueAtRotorLimit > calculationResult.GravitationalTorqueAtRotor
				? ValidationResult.Ok
				: ValidationResult.Error;

			// Without emergency results only the gravitational torque status is known; all
			// emergency-related sub-statuses stay Irrelevant.
			if (calculationResult.EmergencyCheckResults == null)
			{
				return new MechanicalBrakeCheckStatus(
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					ValidationResult.Irrelevant,
					torqueStatusRes,
					ValidationResult.Irrelevant,
					brakeSuitabilityPerformed,
					isTorqueSinusoidal);
			}

			// Calculate torque status only in case on limit value
			ValidationResult torqueStatusEmergency = calculationResult.BrakingTorqueAtGearboxOutputLimit > 0
													 && calculationResult.EmergencyCheckResults.BrakingTorqueAtGearboxOutput > calculationResult.BrakingTorqueAtGearboxOutputLimit
				? ValidationResult.Warning
				: ValidationResult.Ok;

			// Check energy absorption
			ValidationResult energyStatus = calculationResult.EmergencyCheckResults.BrakingEnergy > calculationResult.BrakingEnergyLimit
				? ValidationResult.Error
				: ValidationResult.Ok;

			// Check if shaft speed limit is violated when brake is absorbing.
			double absRpmAtBrakeSignal = System.Math.Abs(calculationResult.EmergencyCheckResults.RpmAtBrakeSignal);
			// A speed limit of zero or less means no limit is given, so both speed checks below
			// pass in that case.
			bool considerTorqueLimitCheck = calculationResult.RpmLimit > 0;
			ValidationResult speedStatus = considerTorqueLimitCheck && absRpmAtBrakeSignal > calculationResult.RpmLimit
				? ValidationResult.Error
				: ValidationResult.Ok;

			// Check if shaft speed limit is violated when brake is activated
			double absRpmWhenBrakingStarts = System.Math.Abs(calculationResult.EmergencyCheckResults.RpmWhenBrakingStarts);
			// Both speed statuses share the same limit; one compares speed at the brake signal,
			// the other when braking actually starts.
			ValidationResult maxRpmStatus = considerTorqueLimitCheck && absRpmWhenBrakingStarts > calculationResult.RpmLimit
				? ValidationResult.Error
				: ValidationResult.Ok;

			// Check if deceleration of payload when brake is absorbing
			ValidationResult slippingStatus = ValidationResult.Ok;

			// A deceleration limit of zero or less disables only the warning threshold; the
			// negative-deceleration check below still applies.
			bool considerDecelerationLimitCheck = calculationResult.AntiSlipDecelerationLimit > 0;
			// A negative deceleration means the payload is not slowed at all, which fails
			// regardless of any configured limit.
			if (calculationResult.EmergencyCheckResults.DecelerationOfPayload < 0.0)
			{
				slippingStatus = ValidationResult.Error;
			}
			else if (considerDecelerationLimitCheck)
			{
				// Exceeding the anti-slip limit is only a warning, unlike a negative deceleration,
				// which fails.
				slippingStatus = calculationResult.EmergencyCheckResults.DecelerationOfPayload > calculationResult.AntiSlipDecelerationLimit
					? ValidationResult.Warning
					: ValidationResult.Ok;
			}

			return new MechanicalBrakeCheckStatus(
				torqueStatusEmergency,
				energyStatus,
				speedStatus,
				maxRpmStatus,
				torqueStatusRes,
				slippingStatus,
				brakeSuitabilityPerformed,
				isTorqueSinusoidal);
		}
	}
}
