/*
 * Computes current and power utilization as percentages by dividing the demand by the adjusted
 * product ratings. A rating of zero or missing demand data leaves the matching value null instead
 * of dividing. For maximum current, the motoring and regenerative ratios are compared, and the
 * larger one is reported with a flag naming its source.
 */
namespace Shared.Converter.DomainServices.Common.UtilizationCalculation;

using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

public class UtilizationCalculator
{
    public static CurrentUtilization CalculateCurrentUtilization(
        ConverterCurrentsData converterCurrents,
        double adjustedRatedCurrent,
        double adjustedMaxCurrent,
        double? adjustedMaxRegenerativeCurrent)
    {
        double? continuousCurrentUtilization = null;
        double? maxCurrentUtilization = null;
        bool regenerativeValueUsedForUtilization = false;

        if (converterCurrents != null)
        {
            // A zero rating skips the division and leaves the value null. Example: 30 A continuous
            // against a 40 A rating gives 0.75, reported as 75.
            if (!Compare.Double.IsEqual(0.0, adjustedRatedCurrent))
            {
                continuousCurrentUtilization = CalculateContinuousCurrentUtilization(converterCurrents.ContinuousCurrent, adjustedRatedCurrent) * 100.0;
            }

            if (!Compare.Double.IsEqual(0.0, adjustedMaxCurrent))
            {
                (maxCurrentUtilization, regenerativeValueUsedForUtilization) = CalculateMaxUtilization(
                    converterCurrents,
                    adjustedMaxCurrent,
                    adjustedMaxRegenerativeCurrent);

                // CalculateMaxUtilization returns a plain ratio, so it is scaled to percent here;
                // null stays null.
                maxCurrentUtilization = maxCurrentUtilization * 100.0;
            }
        }

        return new CurrentUtilization(
            continuousCurrentUtilization,
            maxCurrentUtilization,
            regenerativeValueUsedForUtilization);
    }

    /// <summary>
    /// This is a lifted division, so a null current gives null. It has no zero guard; callers check
    /// the rated current first.
    /// </summary>
    public static double? CalculateContinuousCurrentUtilization(double? continuousCurrent, double adjustedRatedCurrent)
    {
        return continuousCurrent / adjustedRatedCurrent;
    }

    internal static (double? MaxCurrentUtilization, bool RegenerativeValueUsedForUtilization) CalculateMaxUtilization(
        ConverterCurrentsData freqConvCurrents,
        double productMaxCurrent,
        double? productMaxRegenerativeCurrent)
    {
        if (freqConvCurrents == null)
        {
            return (null, false);
        }

        double? currentCurrentUtilization = freqConvCurrents.MaxCurrent / productMaxCurrent;

        // If either regenerative value is missing, only the motoring ratio is used and the flag
        // stays false.
        if (productMaxRegenerativeCurrent == null || freqConvCurrents.MaxRegenerativeCurrent == null)
        {
            return (currentCurrentUtilization, false);
        }

        double regenerativeMaxCurrentUtilization =
            (double)freqConvCurrents.MaxRegenerativeCurrent / (double)productMaxRegenerativeCurrent;

        // The casts above are valid because both regenerative values were checked for null.
        if (!currentCurrentUtilization.HasValue)
        {
            return (regenerativeMaxCurrentUtilization, true);
        }

        // Ties go to the motoring ratio. Example: 50/100 = 0.5 motoring and 45/60 = 0.75
        // regenerative gives (0.75, true).
        if (regenerativeMaxCurrentUtilization > currentCurrentUtilization.Value)
        {
            return (regenerativeMaxCurrentUtilization, true);
        }

        return (currentCurrentUtilization, false);
    }

    public static Utilization CalculatePowerUtilization(
        PowerRequirementsOnDcLink powerRequirements,
        double adjustedRatedPower,
        double adjustedMaxPower)
    {
        IUnitConverter unitConverter = UnitConverterFactory.MakeUnitConverter();
        double? continuousPowerUtilization = null;
        double? maxPowerUtilization = null;

        if (powerRequirements != null)
        {
            if (!Compare.Double.IsEqual(adjustedRatedPower, 0.0))
            {
                // The demand is converted from W to kW, so the ratings must be in kW. Example:
                // 15000 W against 20 kW gives 75.
                continuousPowerUtilization = unitConverter.Convert(powerRequirements.ContinuousPower, UnitId.SIPower_W, UnitId.Power_kW) / adjustedRatedPower * 100.0;
            }

            if (!Compare.Double.IsEqual(adjustedMaxPower, 0.0))
            {
                maxPowerUtilization = unitConverter.Convert(powerRequirements.MaxPower, UnitId.SIPower_W, UnitId.Power_kW) / adjustedMaxPower * 100.0;
            }
        }

        return new Utilization(continuousPowerUtilization, maxPowerUtilization);
    }
}
