/*
 * Combines the per-axis power cycles of a DC link into one resultant cycle, and derives average,
 * peak and regenerative power figures and a time/power point curve from it.
 * CalculateParaxialPowerValues checks the axes with IsParaxialCalculable and the selected-axis
 * lookup. It then sums the axis samples segment by segment, averages them, and shifts the peaks by
 * corrections taken from each axis's own calculated values. CalculateParaxialTotalPowerCurve runs
 * that calculation, builds the total curve and its points, and packs everything into a
 * PowerGroupAxisInfo. All members are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainServices.Commons.UtilizationCalculation;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.DomainServices.Interfaces;
using CompareDouble = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DCLink.DomainServices
{
    public static class ParaxialPowerCalculations
    {
        /// <summary>
        /// Returns null values together with TotalError or ParaxialError when validation fails, and
        /// Ok otherwise. The selected axes must hold at least one power sample in total, because
        /// GetCorrectionValues calls Max and Min over all samples and these throw on an empty
        /// sequence.
        /// </summary>
        public static (CalculatedPowerValues calculatedPowerValues, PowerCalculationValidationResult validationResult)
            CalculateParaxialPowerValues(Dictionary<string, IConverterDataForDclink> converterDataForDcLink, IEnumerable<PowerData> powerDataForEachAxes, IEnumerable<string> selectedAxes, double commonDeltaT)
        {
            if (!IsParaxialCalculable(powerDataForEachAxes))
            {
                return (null, PowerCalculationValidationResult.TotalError);
            }

            if (!DCLinkPowerHelper.TryGetPowerDataFromSelectedAxes(selectedAxes, powerDataForEachAxes, out var axes))
            {
                return (null, PowerCalculationValidationResult.TotalError);
            }

            if (!axes.Any())
            {
                return (null, PowerCalculationValidationResult.ParaxialError);
            }

            // The resultant cycle is as long as the longest axis; CalculateResultantPowers repeats
            // the shorter axes to fill it.
            var maxSegmentCount = axes.Max(x => x.PowerValues.Count);

            var resultantPowers = CalculateResultantPowers(axes, maxSegmentCount);

            // This takes the smallest thermal time constant of all converters. It is null only when
            // the dictionary is empty or every converter returns null, and in that case the plain
            // cycle average below is used instead.
            var minThermalTimeConstant = converterDataForDcLink.Min(x => x.Value.GetThermalTimeConstant());

            double averagePower;
            double averageRegenerativePower;

            if (minThermalTimeConstant is {} tau)
            {
                // Both averages use the same window length. The regenerative one sees only the
                // negative resultant samples, with positive samples replaced by zero.
                averagePower = SlidingWindow.CalculateMaximumAbsoluteSlidingWindow(tau, commonDeltaT, resultantPowers);
                var onlyRegenerative = resultantPowers?.Select(x => CompareDouble.IsLower(x, 0.0) ? x : 0.0).ToList() ?? new List<double>();
                averageRegenerativePower = SlidingWindow.CalculateMaximumAbsoluteSlidingWindow(tau, commonDeltaT, onlyRegenerative);
            }
            else
            {
                // Without a time constant, this is the mean absolute value over the whole cycle.
                // For example, resultant samples 4, -2, 6 give (4+2+6)/3 = 4.
                averagePower = (resultantPowers?.Sum(x => Math.Abs(x)) / maxSegmentCount) ?? 0d;
                averageRegenerativePower = (resultantPowers?.Sum(x => CompareDouble.IsLower(x, 0.0) ? x : 0.0) / maxSegmentCount) ?? 0d;
            }
            
            var (maxPowerCorrectionModule, minPowerCorrectionModule) = GetCorrectionValues(axes);

            var maxPower = resultantPowers?.Max() ?? 0d;
            // The correction is applied only if the corrected peak stays positive. For example, a
            // resultant peak of 10, a largest single sample of 6 and a largest axis MaxPower of 8
            // give a correction of 2 and a peak of 12.
            if (CompareDouble.IsGreater(maxPower + maxPowerCorrectionModule, 0.0))
            {
                maxPower += maxPowerCorrectionModule;
            }
            
            double minMaxRegenerativePowerWhenEmerMaxPowerIsSet = 0;

            // This is true when no axis has a non-zero EmergencyMaxPower, and also when every axis
            // lacks calculated values.
            var hasEmergencyBrake = axes.All(x => CompareDouble.IsEqual(x.CalculatedPowerValues?.EmergencyMaxPower ?? 0, 0.0));

            if (hasEmergencyBrake)
            {
                // The lowest resultant sample is clipped at zero. A cycle that never goes negative
                // therefore yields no regenerative peak before the correction.
                minMaxRegenerativePowerWhenEmerMaxPowerIsSet = Math.Min(resultantPowers?.Min() ?? 0d, 0);

                if (CompareDouble.IsLower(minMaxRegenerativePowerWhenEmerMaxPowerIsSet - minPowerCorrectionModule, 0))
                {
                    // For example, a lowest resultant of -5 and a correction of 1 give -6, which
                    // is reported as 6.
                    minMaxRegenerativePowerWhenEmerMaxPowerIsSet -= minPowerCorrectionModule;
                }
            }
            else
            {
                minMaxRegenerativePowerWhenEmerMaxPowerIsSet = GetMaxRegenerativePowerWithEmergencyBrake(axes);
               
            }

            var calculatedValues = new CalculatedPowerValues(
                averagePower,
                maxPower,
                Math.Abs(averageRegenerativePower),
                Math.Abs(minMaxRegenerativePowerWhenEmerMaxPowerIsSet));
            return (calculatedValues, PowerCalculationValidationResult.Ok);
        }

        /// <summary>
        /// An empty input counts as calculable, so the caller's empty-axes check decides that case
        /// instead.
        /// </summary>
        internal static bool IsParaxialCalculable(IEnumerable<PowerData> powerDataForEachAxes)
        {
            if (!powerDataForEachAxes.Any())
            {
                return true;
            }

            if (powerDataForEachAxes.Any(x => x.CalculatedPowerValues?.MaxRampUpInfeedPower != null) ||
                powerDataForEachAxes.Any(x => x.CalculatedPowerValues?.MaxRampDownInfeedPower != null))
            {
                return false;
            }

            if (powerDataForEachAxes.Any(x => !x.IsValidForParaxialCalculation))
            {
                return false;
            }

            // Cycle times are compared against the longest one, with the comparer's precision
            // argument 3. Any mismatch rejects the whole set.
            var expectedCycleTime = powerDataForEachAxes.Max(x => x.CycleTime);

            return powerDataForEachAxes.All(powerData => CompareDouble.IsEqual(powerData.CycleTime, expectedCycleTime, 3));
        }

        /// <summary>
        /// Each output segment is the sum of every axis's value at that position. An axis with no
        /// samples adds nothing.
        /// </summary>
        private static double[] CalculateResultantPowers(List<PowerData> axes, long maxSegmentCount)
        {
            var powerArray = new double[maxSegmentCount];

            for (long i = 0; i < maxSegmentCount; i++)
            {
                double result = 0;

                foreach (var axis in axes)
                {
                    if (axis.PowerValues.Any())
                    {
                        // Shorter axes wrap around. With axis A holding 4 values and axis B
                        // holding 2, segment 3 is A[3] + B[1].
                        var index = i < axis.PowerValues.Count
                            ? (int)i
                            : (int)(i % axis.PowerValues.Count);
                        result += axis.PowerValues[index];
                    }
                }

                powerArray[i] = result;
            }

            return powerArray;
        }
        
        /// <summary>
        /// Each correction is the gap between an axis-level calculated value and the extreme single
        /// sample across all axes. The max correction is the largest MaxPower minus the highest
        /// sample, with that sample clipped at zero. The min correction is the largest
        /// RegenerativeMaxPower minus the magnitude of the lowest sample, with that sample clipped
        /// at zero.
        /// </summary>
        private static (double maxPowerCorrectionModule, double minPowerCorrectionModule) GetCorrectionValues(List<PowerData> axes)
        {
            double correctionValueForMax = axes.SelectMany(x => x.PowerValues).Max();
            
            if (CompareDouble.IsLower(correctionValueForMax, 0))
            {
                correctionValueForMax = 0;
            }
            
            double correctionValueForMin = axes.SelectMany(x => x.PowerValues).Min();

            if (CompareDouble.IsGreater(correctionValueForMin, 0))
            {
                correctionValueForMin = 0;
            }
            
            correctionValueForMin = Math.Abs(correctionValueForMin);

            var maxCorrection = axes.Max(x => x.CalculatedPowerValues?.MaxPower ?? 0) - correctionValueForMax;

            var minCorrection = axes.Max(x => x.CalculatedPowerValues?.RegenerativeMaxPower ?? 0) - correctionValueForMin;

            return (maxCorrection, minCorrection);
        }

        /// <summary>
        /// Sums, over all axes, the larger of each axis's RegenerativeMaxPower and
        /// EmergencyMaxPower, treating missing values as zero.
        /// </summary>
        private static double  GetMaxRegenerativePowerWithEmergencyBrake(List<PowerData> powerDataForAxes )
        {
            var minMaxRegenerativePower = 0.0;

            foreach (var powerData in powerDataForAxes)
            {
                minMaxRegenerativePower += Math.Max(powerData.CalculatedPowerValues?.RegenerativeMaxPower ?? 0,
                    powerData.CalculatedPowerValues?.EmergencyMaxPower ?? 0);
            }
            
            return minMaxRegenerativePower;
        }

        /// <summary>
        /// deltaT serves both as the sliding-window step and as the point spacing. The passed
        /// isParaxialCalculable flag is stored as given and is not recomputed here.
        /// </summary>
        public static PowerGroupAxisInfo CalculateParaxialTotalPowerCurve(Dictionary<string, IConverterDataForDclink> converterDataForDcLink,
            IEnumerable<string> selectedAxisIds, List<PowerData> powerDataList, double commonCycleTime, bool isParaxialCalculable, double deltaT)
        {
            var (paraxialCalculatedValues, paraxialValidationResult) = CalculateParaxialPowerValues(converterDataForDcLink, powerDataList, selectedAxisIds, deltaT);

            var paraxialPowerCurve = TotalPowerCalculations.CalculateTotalPowerCurve(powerDataList);
            // The cycleTime of 0 is replaced, because isChecked true makes the method use
            // commonCycleTime.
            var calculatedPoints = CalculateCurvePointsForParaxial(paraxialPowerCurve, cycleTime: 0, isChecked: true, commonCycleTime, deltaT);

            // The resulting data is marked valid only when the value calculation returned Ok. The
            // values stay null on any error result.
            var paraxialPowerData = new PowerData(string.Empty, commonCycleTime, paraxialPowerCurve,
                isValid: paraxialValidationResult == PowerCalculationValidationResult.Ok,
                paraxialCalculatedValues, isParaxialCalculable);

            return new PowerGroupAxisInfo(string.Empty, string.Empty, calculatedPoints, paraxialPowerData);
        }

        /// <summary>
        /// Samples the cycle from time 0 in steps of commonDelta while the time stays below the
        /// cycle time, reusing the power values from the start once the last one is reached. For
        /// example, 3 values, a cycle time of 1.0 and a delta of 0.25 give points at 0, 0.25, 0.5
        /// and 0.75 with values v0, v1, v2 and v0. An empty list yields no points, and commonDelta
        /// must be positive for the loop to end.
        /// </summary>
        public static List<CurvePoint2D> CalculateCurvePointsForParaxial(
            List<double> powerValues,
            double cycleTime,
            bool isChecked,
            double commonCycleTime,
            double commonDelta)
        {
            var calculatedCurvePoints = new List<CurvePoint2D>();
            if (isChecked)
            {
                cycleTime = commonCycleTime;
            }

            if (powerValues.Any())
            {
                var actualPowerPosition = 0;
                var actualCycleTimePosition = 0.0;
                while (actualCycleTimePosition < cycleTime)
                {
                    calculatedCurvePoints.Add(
                        new CurvePoint2D(actualCycleTimePosition, powerValues[actualPowerPosition]));
                    actualCycleTimePosition += commonDelta;
                    // The index is advanced in every iteration, except that after the last value
                    // it is set back to 0.
                    if (actualPowerPosition != powerValues.Count - 1)
                    {
                        actualPowerPosition += 1;
                        continue;
                    }

                    actualPowerPosition = 0;
                }
            }

            return calculatedCurvePoints;
        }
    }
}
