/*
 * Converts a maximum power into the power needed during ramp-up by applying the converter
 * efficiency given in percent. Motoring power is divided by the efficiency and regenerative power
 * is multiplied by it. Example at 80 %: 200 kW motoring becomes 250 kW, and 200 kW regenerative
 * becomes 160 kW.
 */
namespace Shared.Converter.DomainServices.Common.PowerCalculation;

using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;

internal static class PowerCurveCalculations
{
    public static (double? RampupPower, double? RampupRegenerativePower) DeterminePowerDataForRampup(
        double? maximumPower,
        double? maximumRegenerativePower,
        double freqConvEfficiency)
    {
        double? rampupPower = CalculateRampupEfficiency(maximumPower, freqConvEfficiency, false);
        double? rampUpRegenerativePower = CalculateRampupEfficiency(maximumRegenerativePower, freqConvEfficiency, true);
        return (rampupPower, rampUpRegenerativePower);
    }

    private static double? CalculateRampupEfficiency(double? inputValue, double? efficiency, bool isRegenerative)
    {
        double? result;
        // A missing power or efficiency gives null rather than a guessed value.
        if (!inputValue.HasValue || !efficiency.HasValue)
        {
            return null;
        }

        // An efficiency at or below 0, or above 100, is replaced by 100, so the power passes
        // through unchanged and a zero division is avoided.
        if (Compare.Double.IsGreaterOrEqual(0.0, efficiency.Value) ||
            Compare.Double.IsLower(100.0, efficiency.Value))
        {
            efficiency = 100.0;
        }

        if (isRegenerative)
        {
            double? regenerativeMaximumPower = inputValue;
            double? regenerativeEfficiency = efficiency / 100.0;
            result = regenerativeMaximumPower * regenerativeEfficiency;
        }
        else
        {
            double? maximumPower = inputValue;
            double? efficiencyRate = efficiency / 100.0;
            result = maximumPower / efficiencyRate;
        }

        return result;
    }
}
