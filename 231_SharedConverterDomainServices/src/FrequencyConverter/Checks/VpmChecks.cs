/*
 * Checks a motor's VPM selection and maximum speed against converter limits.
 * CheckMotorVpmAndMaxMotorSpeed flags a VPM choice the motor does not allow. It then compares the
 * speed from load and braking with the limit from GetMaxSpeedLimit. That limit is the VPM one when
 * VPM is both allowed and selected, and otherwise the non-VPM one for the DC-link voltage.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.FrequencyConverter.Checks
{
    public static class VpmChecks
	{
        public static bool IsVpmSelectedButNotAllowed(bool isVpmSelected, bool isVpmAllowed) => isVpmSelected && !isVpmAllowed;

        public static DimensioningStatusVpm CheckMotorVpmAndMaxMotorSpeed(
	        SZDouble? maxDCLinkVoltage,
	        bool isVpmSelected,
	        MotorMaxSpeedDataForConverterDimensioning motorMaxSpeedData,
	        bool considerOptions)
        {
	        var okVpm = ValidationResult.Ok;
	        var maxSpeedError = ValidationResult.Irrelevant;
	        // Missing data or a non-synchronous motor gives VPM Ok and speed Irrelevant.
	        if (motorMaxSpeedData == null)
	        {
		        return new DimensioningStatusVpm(okVpm, maxSpeedError);
	        }
	        if (!motorMaxSpeedData.IsSynchMotor)
	        {
		        return new DimensioningStatusVpm(okVpm, maxSpeedError);
	        }

	        // A VPM error does not end the method, and the speed check still runs.
	        if (IsVpmSelectedButNotAllowed(isVpmSelected, motorMaxSpeedData.MotorAllowsVpm))
	        {
		        okVpm = ValidationResult.Error;
	        }

	        var maxSpeedLimit = GetMaxSpeedLimit(maxDCLinkVoltage, isVpmSelected, motorMaxSpeedData, considerOptions).maxSpeed;
	        var calculatedMotorSpeed = motorMaxSpeedData.MaxMotorSpeedFromLoadAndBraking;

	        // Without a speed or a limit, e.g. when options are not considered or the voltage is
	        // unknown, the speed check is Irrelevant.
	        if (!calculatedMotorSpeed.HasValue || !maxSpeedLimit.HasValue)
	        {
		        maxSpeedError = ValidationResult.Irrelevant;
		        return new DimensioningStatusVpm(okVpm, maxSpeedError);
	        }

	        // A speed equal to the limit passes; only a speed that Compare.Double.IsGreater
	        // reports as above it is an Error.
	        if (!Compare.Double.IsGreater(calculatedMotorSpeed.Value, maxSpeedLimit.Value, 3))
	        {
		        maxSpeedError = ValidationResult.Ok;
	        }
	        else
	        {
		        maxSpeedError = ValidationResult.Error;
	        }

	        return new DimensioningStatusVpm(okVpm, maxSpeedError);
        }

        public static (double? maxSpeed, double? maxSpeedWithoutVpm) GetMaxSpeedLimit(
	        SZDouble? maxDCLinkVoltage,
	        bool isVpmSelected,
	        MotorMaxSpeedDataForConverterDimensioning motorMaxSpeedData,
	        bool considerOptions)
		{
			if (motorMaxSpeedData == null || !considerOptions || maxDCLinkVoltage == null)
			{
				return (null, null);
			}

			var maxMotorSpeedLimitWithoutVpm = GetMaxSpeedLimitWithoutVPM(maxDCLinkVoltage.Value, motorMaxSpeedData);
			if (motorMaxSpeedData.MotorAllowsVpm & isVpmSelected)
			{
				// The second item is the non-VPM limit in both branches.
				return (maxSpeed: motorMaxSpeedData.MaxMotorSpeedLimitWithVpm, maxSpeedWithoutVpm: maxMotorSpeedLimitWithoutVpm); 
			}

			return (maxSpeed: maxMotorSpeedLimitWithoutVpm, maxSpeedWithoutVpm: maxMotorSpeedLimitWithoutVpm);
		}

		private static double? GetMaxSpeedLimitWithoutVPM(SZDouble maxDCLinkVoltage, MotorMaxSpeedDataForConverterDimensioning motorMaxSpeedData)
		{
			// A DC-link voltage equal to 410 selects the 410 V limit, and every other voltage
			// selects the 820 V one.
			if (Compare.Double.IsEqual(maxDCLinkVoltage.Value, 410))
			{
				return motorMaxSpeedData.MaxMotorSpeedLimitWithoutVpm_410V;
			}
			else
			{
				return motorMaxSpeedData.MaxMotorSpeedLimitWithoutVpm_820V;
			}
		}
	}
}
