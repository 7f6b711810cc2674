using Compare = Siemens.Sizer.Significance.Compare;
namespace Shared.Motor.DomainServices.Checks
{
	using Siemens.Sizer.Significance;
	using Shared.Axis.DomainModel;
	using Shared.Common.DomainModel.Commons;
	using Shared.Common.DomainModel.Commons.Enums;
	using Shared.Common.DomainServices.Commons.Helpers;
	using Shared.Motor.DomainModel;
	using Shared.Motor.DomainModel.ProductData;
	using Shared.Motor.DomainModel.ProductDataLinear;
	using Shared.Motor.DomainModel.VoltageData;
	using Shared.Motor.DomainServices.Interfaces;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Helper class for checks of motors.
	/// </summary>
	public static class MotorValidationChecks
	{
		/// <summary>
		/// Converting d --> 1000 * 0.8333 z.B. for 1000m maximum operation height.
		/// </summary>

		// ReSharper disable once InconsistentNaming
		private const double Denominator = 0.8333333333333334;

		/// <summary>
		/// Checks the ambient conditions according to DIMSPEC_ERS_0017 with parameter IsFunctionallyChecked = False
		/// </summary>
		/// <param name="ambientConditions">Ambient condition of main axis.</param>
		/// <param name="maxAltitude">Maximum Altitude limit from Motor Series Ambient Conditions. (Catalog data.)</param>
		/// <param name="maxAmbientTemperature">Maximum Ambient Temperature limit from Motor Series Ambient Conditions. (Catalog data.)</param>
		/// <returns>Returns the dimensioning status based on Ambient Conditions.</returns>
		public static MotorOrGearboxDimensioningStatusEnvironment CheckAmbientConditions(
			AmbientConditionsMotor ambientConditions,
			SZDouble? maxAltitude,
			SZDouble? maxAmbientTemperature)
		{
			// A missing condition object makes the whole environment status Irrelevant, not just
			// individual entries.
			if (ambientConditions is null ||
				ambientConditions.CommonConditions is null)
			{
				return new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant);
			}

			ValidationResult altitudeStatus = ValidationResult.Irrelevant;
			// A missing catalog limit leaves that entry Irrelevant; the other limit is still
			// checked.
			if (maxAltitude is not null)
			{
				// Fails only when the limit is strictly lower than the installation altitude, so
				// reaching the limit exactly is OK. Comparison goes through Compare.Double rather
				// than plain operators.
				altitudeStatus = Compare.Double.IsLower(maxAltitude.Value, ambientConditions.CommonConditions.InstallationAltitude) ? ValidationResult.Error : ValidationResult.Ok;
			}

			ValidationResult temperatureStatus = ValidationResult.Irrelevant;
			if (maxAmbientTemperature is not null)
			{
				temperatureStatus = Compare.Double.IsLower(maxAmbientTemperature.Value, ambientConditions.CommonConditions.AmbientTemperature) ? ValidationResult.Error : ValidationResult.Ok;
			}

			return new MotorOrGearboxDimensioningStatusEnvironment(altitudeStatus, temperatureStatus);
		}

		/// <summary>
		/// Checks the constraints according to DIMSPEC_ERS_0010.
		/// </summary>
		/// <param name="motorData">The motor data.</param>
		/// <param name="fcSeriesId">The Id of the converter series.</param>
		/// <param name="fcRatedPower">The rated power of the converter.</param>
		/// <param name="fcFrameSize">The frame size of the converter.</param>
		/// <param name="combinations">The converter motor combinations.</param>
		/// <param name="checkMotorConverterCombination">Object providing methods for checking the combination between converter and motor.</param>
		/// <param name="configCombinationConstraints">The Constraints from Combination of motor with 3CH Control Unit.</param>
		/// <returns>Returns the dimensioning status based on Constraints.</returns>
		public static MotorDimensioningStatusConstraints CheckConstraints(
			MotorProductData motorData,
			int? fcSeriesId,
			SZDouble? fcRatedPower,
			string fcFrameSize,
			IReadOnlyList<MotorFreqConvCombinationData> combinations,
			IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints,
			ICheckMotorConverterCombination checkMotorConverterCombination)
		{
			// The constraints status wraps the single converter-combination result.
			return new MotorDimensioningStatusConstraints(CheckCombinationWithFreqConv(motorData, fcSeriesId, fcRatedPower, fcFrameSize, combinations, configCombinationConstraints, checkMotorConverterCombination));
		}

		/// <summary>
		/// Checks the combination with freq conv.
		/// </summary>
		/// <param name="motorProductData">The motor product data.</param>
		/// <param name="fcSeriesId">The Id of the converter series.</param>
		/// <param name="fcRatedPower">The rated power of the converter.</param>
		/// <param name="fcFrameSize">The frame size of the converter.</param>
		/// <param name="combinations">The converter motor combinations.</param>
		/// <param name="checkMotorConverterCombination">Object providing methods for checking the combination between converter and motor.</param>
		/// <param name="configCombinationConstraints">The Constraints from Combination of motor with 3CH Control Unit.</param>
		/// <returns>State of Combination between motor and converter according to DIMSPEC_ERS_0010.</returns>
		public static ValidationResult CheckCombinationWithFreqConv(
			MotorProductData motorProductData,
			int? fcSeriesId,
			SZDouble? fcRatedPower,
			string fcFrameSize,
			IReadOnlyList<MotorFreqConvCombinationData> combinations,
			IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints,
			ICheckMotorConverterCombination checkMotorConverterCombination)
		{
			// Without a converter series there is nothing to compare against, so no combination
			// check runs.
			if (!fcSeriesId.HasValue)
			{
				return ValidationResult.Irrelevant;
			}

			bool motorFcSeriesSuitable = checkMotorConverterCombination.CheckCombination(
				motorProductData.BasicData.SeriesId,
				motorProductData.OperationalData.RatedPower,
				motorProductData.BasicData.ShaftHeight,
				fcSeriesId.Value,
				fcRatedPower, fcFrameSize, combinations);

			// The configuration constraints are evaluated independently of the series check; both
			// are merged into one sum state.
			ValidationResult checkConfigCombination = MotorFreqConvCombinationConstraints.CheckMotorFreqConvCombinationConstraints(configCombinationConstraints);
			ValidationResult motorFcSuiteStatus = motorFcSeriesSuitable
				? ValidationResult.Ok
				: ValidationResult.Error;

			return SumStateCalculator.GetSumState(checkConfigCombination, motorFcSuiteStatus);
		}

		/// <summary>
		/// Checks the constraints.
		/// </summary>
		/// <param name="motorData">The motor data.</param>
		/// <param name="fcSeriesId">The frequency converter series identifier.</param>
		/// <param name="fcRatedPower">The frequency converter rated power.</param>
		/// <param name="fcFrameSize">The frequency converter frame size.</param>
		/// <param name="combinations">The combinations.</param>
		/// <param name="checkMotorConverterCombination">The check for motor converter combination.</param>
		/// <param name="configCombinationConstraints">The Constraints from Combination of motor with 3CH Control Unit.</param>
		/// <returns>The constraints check result.</returns>
		public static MotorDimensioningStatusConstraints CheckConstraints(
			LinearMotorProductData motorData,
			int? fcSeriesId,
			SZDouble? fcRatedPower,
			string fcFrameSize,
			IReadOnlyList<MotorFreqConvCombinationData> combinations,
			IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints,
			ICheckMotorConverterCombination checkMotorConverterCombination)
		{
			return new MotorDimensioningStatusConstraints(CheckCombinationWithFreqConv(motorData, fcSeriesId, fcRatedPower, fcFrameSize, combinations, configCombinationConstraints, checkMotorConverterCombination));
		}

		/// <summary>
		/// Checks the combination with freq conv.
		/// </summary>
		/// <param name="motorProductData">The motor product data.</param>
		/// <param name="fcSeriesId">The frequency converter series identifier.</param>
		/// <param name="fcRatedPower">The frequency converter rated power.</param>
		/// <param name="fcFrameSize">The frequency converter frame size.</param>
		/// <param name="combinations">The combinations.</param>
		/// <param name="checkMotorConverterCombination">The check for motor converter combination.</param>
		/// <param name="configCombinationConstraints">The Constraints from Combination of motor with 3CH Control Unit.</param>
		/// <returns>Returns the state of combination with freq conv.</returns>
		public static ValidationResult CheckCombinationWithFreqConv(
			LinearMotorProductData motorProductData,
			int? fcSeriesId,
			SZDouble? fcRatedPower,
			string fcFrameSize,
			IReadOnlyList<MotorFreqConvCombinationData> combinations,
			IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints,
			ICheckMotorConverterCombination checkMotorConverterCombination)
		{
			if (!fcSeriesId.HasValue)
			{
				return ValidationResult.Irrelevant;
			}

			// Linear motors pass no shaft height, and their rated power is cast to SZDouble for
			// the shared combination check.
			bool motorFcSeriesSuitable = checkMotorConverterCombination.CheckCombination(
				motorProductData.BasicData.SeriesId,
				(SZDouble)motorProductData.OpData.P_Rated,
				null,
				fcSeriesId.Value,
				fcRatedPower,
				fcFrameSize,
				combinations);

			ValidationResult checkConfigCombination = MotorFreqConvCombinationConstraints.CheckMotorFreqConvCombinationConstraints(configCombinationConstraints);
			ValidationResult motorFcSuiteStatus = motorFcSeriesSuitable
				? ValidationResult.Ok
				: ValidationResult.Error;

			return SumStateCalculator.GetSumState(checkConfigCombination, motorFcSuiteStatus);
		}

		/// <summary>
		/// Checks the motor or drive system voltage.
		/// </summary>
		/// <param name="motorOrDriveSystemVoltageData">Object providing data about the motor or the drive system operation voltage.</param>
		/// <param name="minVoltage">Min value of rated voltage VMainsOp.</param>
		/// <param name="maxVoltage">Max value of rated voltage VMainsOp.</param>
		/// <param name="maxDcLinkVoltage">Max value of DC link voltage.</param>
		/// <returns>Returns the Voltage(Mains) result.</returns>
		/// <exception cref="ArgumentNullException">motorOrDriveSystemVoltageData.</exception>
		public static MotorDimensioningStatusMains CheckMotorOrDriveSystemVoltageRequirements(
			IMotorOrDriveSystemVoltageData motorOrDriveSystemVoltageData,
			SZDouble minVoltage,
			SZDouble maxVoltage,
			SZDouble maxDcLinkVoltage)
		{
			if (motorOrDriveSystemVoltageData is null)
			{
				throw new ArgumentNullException(nameof(motorOrDriveSystemVoltageData));
			}

			(ValidationResult minVoltageStatus, ValidationResult maxVoltageStatus) =
				CheckVoltageForOperationalDataAndCurves(motorOrDriveSystemVoltageData.VoltageForOperationalDataAndCurves, minVoltage, maxVoltage);

			// The DC-link status remains Irrelevant for drive-system voltage data, where only the
			// mains voltage range is checked.
			ValidationResult dcLinkVoltageStatus = ValidationResult.Irrelevant;

			// See #362351
			if (!motorOrDriveSystemVoltageData.VoltageDataIsForDriveSystem)
			{
				dcLinkVoltageStatus = CheckDcLinkVoltage(motorOrDriveSystemVoltageData.DcLinkVoltage, maxDcLinkVoltage);
			}

			return new MotorDimensioningStatusMains(
				minVoltageStatus,
				maxVoltageStatus,
				dcLinkVoltageStatus);
		}

		/// <summary>
		/// Checks the dc link voltage.
		/// </summary>
		/// <param name="dcLinkVoltage">The dc link voltage.</param>
		/// <param name="maxDcLinkVoltage">The maximum dc link voltage.</param>
		/// <returns>Returns the Voltage(Mains) result.</returns>
		public static ValidationResult CheckDcLinkVoltage(double dcLinkVoltage, SZDouble maxDcLinkVoltage)
		{
			// Equality with the maximum passes; only a DC-link voltage strictly above it fails.
			if (!Compare.Double.IsLower(maxDcLinkVoltage, dcLinkVoltage))
			{
				return ValidationResult.Ok;
			}

			return ValidationResult.Error;
		}

		/// <summary>
		/// Checks the voltage for operational data and curves.
		/// </summary>
		/// <param name="voltageForOperationalDataAndCurves">The voltage for operational data and curves.</param>
		/// <param name="minVoltage">Min value of rated voltage VMainsOp.</param>
		/// <param name="maxVoltage">Max value of rated voltage VMainsOp.</param>
		/// <returns>Returns the Voltage(Mains) result.</returns>
		public static (ValidationResult MinVoltageStatus, ValidationResult MaxVoltageStatus) CheckVoltageForOperationalDataAndCurves(
			double voltageForOperationalDataAndCurves,
			SZDouble minVoltage,
			SZDouble maxVoltage)
		{
			// Both bounds are inclusive: a voltage equal to the minimum or the maximum is OK.
			ValidationResult minState = Compare.Double.IsGreater(minVoltage, voltageForOperationalDataAndCurves) ? ValidationResult.Error : ValidationResult.Ok;
			ValidationResult maxState = Compare.Double.IsLower(maxVoltage, voltageForOperationalDataAndCurves) ? ValidationResult.Error : ValidationResult.Ok;

			return (minState, maxState);
		}

		/// <summary>
		/// Checks the requirements concerning main load according to DIMSPEC_ERS_0011.
		/// </summary>
		/// <param name="rawLoadSpeedMax">Highest amount |n| in given time T.</param>
		/// <param name="rawLoadTorqueMax">Highest amount |M| in given time T.</param>
		/// <param name="maxSpeed">Maximum Speed.</param>
		/// <param name="maxTorque">Maximum Torque.</param>
		/// <returns>Returns the dimensioning status based on Load(Motor) values.</returns>
		public static MotorDimensioningStatusLoadMotor CheckSimpleLoadRequirements(
			double? rawLoadSpeedMax,
			double? rawLoadTorqueMax,
			SZDouble maxSpeed,
			SZDouble? maxTorque)
		{
			// The same Irrelevant status is returned for missing and NaN inputs, so callers cannot
			// distinguish the two.
			var emptyStatus = new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant);

			// only perform check, if mechanical system data are available (only in "After-Check")
			if (!rawLoadSpeedMax.HasValue || !rawLoadTorqueMax.HasValue)
			{
				return emptyStatus;
			}

			// NaN is rejected explicitly, because a comparison against NaN would otherwise yield a
			// misleading OK.
			if (double.IsNaN(rawLoadSpeedMax.Value) || double.IsNaN(rawLoadTorqueMax.Value))
			{
				return emptyStatus;
			}

			// Assumption: Speed and Torque are rated to 1000m above sea level
			double loadTorqueMax = rawLoadTorqueMax.Value * Denominator;
			// Speed is compared unscaled; only the torque is reduced by the altitude factor.
			ValidationResult speedStatus = Compare.Double.IsGreater(rawLoadSpeedMax.Value, maxSpeed) ? ValidationResult.Error : ValidationResult.Ok;

			ValidationResult torqueStatus = ValidationResult.Irrelevant;
			if (maxTorque.HasValue)
			{
				// The load torque compared here is already scaled, e.g. a raw 120 Nm becomes 120 ×
				// 0.8333 = 100 Nm against the limit; without a torque limit the status stays
				// Irrelevant.
				torqueStatus = Compare.Double.IsGreater(loadTorqueMax, maxTorque.Value) ? ValidationResult.Error : ValidationResult.Ok;
			}

			// Only the torque and speed positions are filled; all other load sub-statuses are
			// Irrelevant.
			return new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant, torqueStatus, ValidationResult.Irrelevant, speedStatus, ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant);
		}
	}
}
