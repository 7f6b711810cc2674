/*
 * Checks whether a converter's currents cover a motor's currents. Non-servo motors get an overload
 * check, and servo motors get a stall-current check. CheckAgainstMotorCurrent picks the path. Each
 * helper fails every flag when thermal utilization is missing or at least 100. Otherwise each
 * helper compares converter currents against motor currents with Compare.Double.IsGreaterOrEqual.
 * A missing operand makes that flag false.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.Checks;

public static class CurrentChecks
{
    public static ICurrentCheckForMotor CheckAgainstMotorCurrent(bool isServoMotor, MotorCurrentsForConverterDimensioning motorCurrents,
        ConverterAdjustedData adjustedData, BaseElectricalData electricalData, double? thermalUtilization)
    {
        // A null motorCurrents sends even a servo motor down the overload path. There the missing
        // rated current leaves both flags false.
        if (!isServoMotor || motorCurrents == null)
            return GetCurrentCheckForAsyncMotor(thermalUtilization, motorCurrents?.MotorRatedCurrent, adjustedData?.AdjustedHighOverloadCurrent,
                adjustedData?.AdjustedLowOverloadCurrent,
                electricalData?.HighOverloadCurrent, electricalData?.LowOverloadCurrent);

        return GetCurrentCheckForSyncMotor(thermalUtilization, adjustedData?.AdjustedRatedCurrent, motorCurrents?.MotorRatedCurrent,
            motorCurrents?.MotorStallCurrent);
    }

    private static ICurrentCheckForMotor GetCurrentCheckForAsyncMotor(double? thermalUtilization, double? motorRatedCurrent,
        double? adjustedHighOverloadCurrent, double? adjustedLowOverloadCurrent, SZDouble? highOverloadCurrent, SZDouble? lowOverloadCurrent)
    {
        // With no utilization, or a utilization of 100 or more, both flags are false whatever the
        // currents are. The unadjusted electrical overload currents are still passed into the
        // result.
        if (!thermalUtilization.HasValue || Compare.Double.IsGreaterOrEqual(thermalUtilization.Value, 100))
        {
            const bool highOverloadSufficient = false;
            const bool lowOverloadSufficient = false;
            return new OverloadCurrentCheck(highOverloadSufficient, lowOverloadSufficient, highOverloadCurrent?.Value, lowOverloadCurrent?.Value);
        }

        // Example: an adjusted high overload current of 12 against a motor rated current of 10
        // gives true. A value of 8 would give false.
        var isHighOverloadSufficient = adjustedHighOverloadCurrent.HasValue && motorRatedCurrent.HasValue &&
                 Compare.Double.IsGreaterOrEqual(adjustedHighOverloadCurrent.Value, motorRatedCurrent.Value);
        var isLowOverloadSufficient = adjustedLowOverloadCurrent.HasValue && motorRatedCurrent.HasValue &&
                 Compare.Double.IsGreaterOrEqual(adjustedLowOverloadCurrent.Value, motorRatedCurrent.Value);
        return new OverloadCurrentCheck(isHighOverloadSufficient, isLowOverloadSufficient, highOverloadCurrent?.Value, lowOverloadCurrent?.Value);
    }

    private static ICurrentCheckForMotor GetCurrentCheckForSyncMotor(double? thermalUtilization, double? freqConvRatedCurrent,
        double? motorRatedCurrent, SZDouble? stallCurrent)
    {
        // The same thermal gate as the overload path applies here, so a utilization of exactly 100
        // fails both flags.
        if (!thermalUtilization.HasValue || Compare.Double.IsGreaterOrEqual(thermalUtilization.Value, 100))
            return new StallCurrentCheck(false, false);

        var isRatedCurrentSufficient = motorRatedCurrent.HasValue && freqConvRatedCurrent.HasValue &&
                 Compare.Double.IsGreaterOrEqual(freqConvRatedCurrent.Value, motorRatedCurrent.Value);
        // One converter current, the adjusted rated current, must cover both the motor's rated
        // current and its stall current.
        var isStallCurrentSufficient = stallCurrent.HasValue && freqConvRatedCurrent.HasValue &&
                 Compare.Double.IsGreaterOrEqual(freqConvRatedCurrent.Value, stallCurrent.Value);
        return new StallCurrentCheck(isRatedCurrentSufficient, isStallCurrentSufficient);
    }
}
