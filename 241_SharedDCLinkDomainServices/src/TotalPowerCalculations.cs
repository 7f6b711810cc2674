/*
 * Combines per-axis power data for a DC link. One path adds the valid axes' power curves segment
 * by segment into one curve. The other path totals the continuous and maximum powers of the
 * selected axes, scales them by power factors and adds optional extra powers. The class holds no
 * state of its own.
 */
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.DCLink.DomainServices
{
    /// <summary>
    /// Calculations for total power.
    /// </summary>
    public static class TotalPowerCalculations
    {
        /// <summary>
        /// Calculates the total power curve.
        /// </summary>
        public static List<double> CalculateTotalPowerCurve(List<PowerData> powerDataForEachAxes)
        {
            // The segment count is the length of the longest curve among all axes, invalid ones
            // included. It is 0 for an empty list, which then yields an empty curve.
            int resultantSegmentsCount = CalculateResultantSegmentsCount(powerDataForEachAxes);
            var resultantPower = Enumerable.Repeat(0.0, resultantSegmentsCount).ToList();
            foreach (PowerData powerData in powerDataForEachAxes.Where(powerData => powerData.IsValid))
            {
                // Each valid axis adds into the same running list. With curves [1, 2, 3] and [10,
                // 20], the count is 3 and the result is [11, 22, 13], because the shorter curve
                // starts over at its first value.
                resultantPower = CalculateResultantPowerForCurrentCurve(powerData.PowerValues, resultantSegmentsCount, resultantPower);
            }

            return resultantPower;
        }

        /// <summary>
        /// Gets the total power values from power groups.
        /// </summary>
        public static CalculatedPowerValues GetTotalPowerValues(
            List<PowerData> powerDataForEachAxes,
            List<string> selectedContinuousPowers,
            List<string> selectedMaxPowers,
            PowerFactors powerFactors,
            bool isAdditionalPowersChecked,
            IEnumerable<AdditionalPower> additionalPowers)
        {
            if (powerFactors == null)
            {
                throw new ArgumentNullException(nameof(powerFactors));
            }

            double totalContinuousPower = 0;
            double totalMaxPower = 0;
            double totalRegenerativeContinuousPower = 0;
            double totalRegenerativeMaxPower = 0;
            double? totalAdditionalContinuousPower = null;
            double? totalAdditionalMaxPower = null;

            // An axis contributes only if it is valid, has calculated values and is listed in the
            // matching selection. It can count for continuous power, max power, both or neither.
            foreach (PowerData powerData in powerDataForEachAxes.Where(powerData => powerData.IsValid))
            {
                if (powerData.CalculatedPowerValues != null)
                {
                    if (ShouldConsiderContinuousPower(selectedContinuousPowers, powerData.AxisId))
                    {
                        totalContinuousPower += powerData.CalculatedPowerValues.ContinuousPower;
                        totalRegenerativeContinuousPower += powerData.CalculatedPowerValues.RegenerativeContinuousPower;
                    }

                    if (ShouldConsiderMaxPower(selectedMaxPowers, powerData.AxisId))
                    {
                        // Per axis, motoring max power is the larger of MaxPower and
                        // MaxRampUpInfeedPower, with missing values read as 0.
                        totalMaxPower += Math.Max(
                            powerData.CalculatedPowerValues?.MaxPower ?? 0,
                            powerData.CalculatedPowerValues?.MaxRampUpInfeedPower ?? 0);

                        // Regenerative max power takes the largest of regenerative, emergency and
                        // ramp-down infeed max power, again reading missing values as 0. For
                        // example, 4, 6 and 5 add 6.
                        double totalPowerData = Math.Max(
                            powerData.CalculatedPowerValues?.RegenerativeMaxPower ?? 0,
                            powerData.CalculatedPowerValues?.EmergencyMaxPower ?? 0);
                        totalPowerData = Math.Max(
                            totalPowerData,
                            powerData.CalculatedPowerValues?.MaxRampDownInfeedPower ?? 0);

                        totalRegenerativeMaxPower += totalPowerData;
                    }
                }
            }

            // Factors are applied once to the summed totals: the continuous factor to both
            // continuous sums and the max factor to both max sums. Additional powers are computed
            // afterwards and are not scaled.
            totalContinuousPower *= powerFactors.ContinuousPowerFactor.Value;
            totalMaxPower *= powerFactors.MaxPowerFactor.Value;
            totalRegenerativeContinuousPower *= powerFactors.ContinuousPowerFactor.Value;
            totalRegenerativeMaxPower *= powerFactors.MaxPowerFactor.Value;

            // When unchecked, the additional totals stay null. When checked with no valid entries,
            // they are 0.
            if (isAdditionalPowersChecked)
            {
                (totalAdditionalContinuousPower, totalAdditionalMaxPower) = CalculateAdditionalPowersSum(additionalPowers);
            }

            // Only the motoring max total is clamped at 0 after scaling; the regenerative totals
            // are returned as computed.
            totalMaxPower = Math.Max(totalMaxPower, 0); // Fix for UN-100751 [Sizer FR 15] Incorrect power values are printed in Excel and Report from one selection.

            return new CalculatedPowerValues(
                totalContinuousPower,
                totalMaxPower,
                totalRegenerativeContinuousPower,
                totalRegenerativeMaxPower)
            {
                AdditionalContinuousPower = totalAdditionalContinuousPower,
                AdditionalMaxPower = totalAdditionalMaxPower
            };
        }

        private static bool ShouldConsiderContinuousPower(List<string> selectedContinuousPowers, string axisId)
        {
            // List.Contains uses ordinal, case-sensitive string equality, so axis ids must match
            // the selection exactly.
            return selectedContinuousPowers.Contains(axisId);
        }

        private static bool ShouldConsiderMaxPower(List<string> selectedMaxPowers, string axisId)
        {
            return selectedMaxPowers.Contains(axisId);
        }

        internal static int CalculateResultantSegmentsCount(List<PowerData> powerCurvesForEachAxes)
        {
            if (!powerCurvesForEachAxes.Any())
            {
                return 0;
            }

            // The empty check above is needed because Max throws on an empty sequence.
            var maxPowerForEachAxes = powerCurvesForEachAxes.Max(powerData => powerData.PowerValues.Count);
            return maxPowerForEachAxes;
        }

        private static List<double> CalculateResultantPowerForCurrentCurve(List<double> actualPowerCurve, int resultantSegmentsCount, List<double> resultantPower)
        {
            int actualPowerSegmentsCount = actualPowerCurve.Count;
            // An empty curve is skipped, which also keeps the index below from reading a list with
            // no elements.
            if (!actualPowerCurve.Any())
            {
                return resultantPower;
            }

            int actualPowerCurveCounter = 0;
            for (int i = 0; i < resultantSegmentsCount; i++)
            {
                // Wraps the index back to 0 when the curve runs out, repeating shorter curves
                // until every resultant segment is filled.
                if (actualPowerCurveCounter == actualPowerSegmentsCount)
                {
                    actualPowerCurveCounter = 0;
                }

                resultantPower[i] += actualPowerCurve[actualPowerCurveCounter];
                actualPowerCurveCounter++;
            }

            return resultantPower;
        }

        private static (double, double) CalculateAdditionalPowersSum(IEnumerable<AdditionalPower> additionalPowers)
        {
            (double continuousPower, double maxPower) = (0, 0);
            foreach (var additionalPower in additionalPowers)
            {
                if (additionalPower.IsValid)
                {
                    // Only valid entries count, and an entry with no continuous or max value adds
                    // 0 for that part.
                    continuousPower += additionalPower.ContinuousPower?.Value ?? 0;
                    maxPower += additionalPower.MaxPower?.Value ?? 0;
                }
            }

            return (continuousPower, maxPower);
        }
    }
}
