/*
 * Sums DC-link power over groups of axes and validates the result. GetPowerValues returns
 * Irrelevant when there is no axis data or nothing is selected. Otherwise it handles each power
 * group with either the total-power-rating method or the paraxial method, storing one
 * SumOfPowerValues per group id. The group sums are added into a grand total, optionally with
 * additional powers, and the signs of that total decide the final validation result.
 * CalculateDeltaT picks a common sampling step for the paraxial method from the group's cycle
 * times.
 */
using Shared.DCLink.DomainModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.DCLink.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices
{
    public static class PowerDataCalculations
    {
        public static (CalculatedSumOfPowerValues?, PowerCalculationValidationResult) GetPowerValues(PowerValuesDetailInput input)
        {
            // Axes selected for both continuous and max power; only these are passed to the
            // paraxial calculation.
            var selectedPersistedModeAxes = input.SelectedContinuousPowers.Intersect(input.SelectedMaxPowers).ToList();
            var powerValuesCalculationCompleted = input.SelectedMaxPowers.Any() || input.SelectedContinuousPowers.Any();

            if (!input.PowerDataForEachAxes.Any() || !powerValuesCalculationCompleted)
            {
                return (null, PowerCalculationValidationResult.Irrelevant);
            }

            var groupSum = new Dictionary<int, SumOfPowerValues>();

            foreach (var powerGroup in input.PowerGroups)
            {
                // Each group keeps only the axis data and converter data whose ids appear in its
                // AxisIds.
                var powerDataGroup = input.PowerDataForEachAxes
                    .Where(x => powerGroup.AxisIds.Contains(x.AxisId)).ToList();

                var converterDataForGroup = input.ConverterDataForDcLink
                    .Where(kvp => powerGroup.AxisIds.Contains(kvp.Key))
                    .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                if (powerGroup.CalculationMethod == PowerCalculationMethod.TotalPowerRating)
                {
                    // An invalid additional power aborts the whole calculation with TotalError,
                    // even if earlier groups succeeded. The check reads only the input, so it
                    // gives the same answer for every total-rating group.
                    if (GetValidationForTotalCalculation(input) == PowerCalculationValidationResult.TotalError)
                        return (null, PowerCalculationValidationResult.TotalError);

                    var powerValues = TotalPowerCalculations
                        .GetTotalPowerValues(powerDataGroup, input.SelectedContinuousPowers, input.SelectedMaxPowers,
                            powerGroup.PowerFactors, input.IsAdditionalPowersChecked, input.AdditionalPowers);

                    var sumOfPowerValues = new SumOfPowerValues(powerValues.MaxPower, powerValues.ContinuousPower,
                        powerValues.RegenerativeMaxPower, powerValues.RegenerativeContinuousPower);

                    // Dictionary.Add throws if two groups share a GroupId.
                    groupSum.Add(powerGroup.GroupId, sumOfPowerValues);
                }
                else
                {
                    var (paraxialPowerValues, paraxialPowerValidationResult) = ParaxialPowerCalculations.CalculateParaxialPowerValues(converterDataForGroup, powerDataGroup, selectedPersistedModeAxes, CalculateDeltaT(powerDataGroup));
                    // Only a null result flagged ParaxialError aborts. A null result with any
                    // other status contributes zeros for this group.
                    if (paraxialPowerValues == null && paraxialPowerValidationResult == PowerCalculationValidationResult.ParaxialError)
                        return (null, PowerCalculationValidationResult.ParaxialError);

                    SumOfPowerValues sumOfPowerValues = new(0.0, 0.0, 0.0, 0.0);

                    if (paraxialPowerValues != null)
                    {
                        sumOfPowerValues = new SumOfPowerValues(paraxialPowerValues.MaxPower, paraxialPowerValues.ContinuousPower,
                        paraxialPowerValues.RegenerativeMaxPower, paraxialPowerValues.RegenerativeContinuousPower);
                    }

                    groupSum.Add(powerGroup.GroupId, sumOfPowerValues);
                }
            }

            var powerValuesData = new CalculatedSumOfPowerValues(groupSum, CalculateGrandTotalPowerValues(input, groupSum));

            var totalValidationResult = GetTotalPowerValidation(powerValuesData);
            return (powerValuesData, totalValidationResult);
        }

        private static PowerCalculationValidationResult GetValidationForTotalCalculation(PowerValuesDetailInput input)
        {
            if (input.IsAdditionalPowersChecked)
            {
                var invalidAdditionalpowersFound = input.AdditionalPowers.Any(a => !a.IsValid);

                if (invalidAdditionalpowersFound)
                    return PowerCalculationValidationResult.TotalError;
            }

            return PowerCalculationValidationResult.Ok;
        }

        /// <summary>
        /// Checks the grand total's continuous and max power, each including its additional power
        /// when present. Both negative takes precedence over either one alone.
        /// </summary>
        private static PowerCalculationValidationResult GetTotalPowerValidation(CalculatedSumOfPowerValues input)
        {
            var totalPowerValues = input.TotalSumOfPowerValues;
            bool isContinuousPowerLowerThan0 = totalPowerValues.ContinuousPower + (totalPowerValues.AdditionalContinuousPower ?? 0) < 0;
            bool isMaxPowerLowerThan0 = totalPowerValues.MaxPower + (totalPowerValues.AdditionalMaxPower ?? 0) < 0;

            if (isContinuousPowerLowerThan0 && isMaxPowerLowerThan0)
            {
                return PowerCalculationValidationResult.TotalContAndMaxError;
            }

            if (isContinuousPowerLowerThan0)
            {
                return PowerCalculationValidationResult.TotalContError;
            }

            if (isMaxPowerLowerThan0)
            {
                return PowerCalculationValidationResult.TotalMaxError;
            }

            return PowerCalculationValidationResult.Ok;
        }

        /// <summary>
        /// Invalid entries are skipped, and missing values count as 0.
        /// </summary>
        private static (double, double) CalculateAdditionalPowersSum(IEnumerable<AdditionalPower> additionalPowers)
        {
            var continuousPowerSum = 0.0;
            var maxPowerSum = 0.0;
            foreach (var additionalPower in additionalPowers)
            {
                if (additionalPower.IsValid)
                {
                    continuousPowerSum += additionalPower.ContinuousPower?.Value ?? 0;
                    maxPowerSum += additionalPower.MaxPower?.Value ?? 0;
                }
            }

            return (continuousPowerSum, maxPowerSum);
        }

        /// <summary>
        /// Adds the group values field by field. Only max power is floored at 0, so a negative
        /// continuous sum survives and is reported by GetTotalPowerValidation. The additional sums
        /// stay null unless additional powers are checked.
        /// </summary>
        private static SumOfPowerValues CalculateGrandTotalPowerValues(PowerValuesDetailInput input, IDictionary<int, SumOfPowerValues> groupSum)
        {
            var maxPower = 0.0;
            var continuousPower = 0.0;
            var regenerativeMaxPower = 0.0;
            var regenerativeContinuousPower = 0.0;


            foreach (var powerValues in groupSum.Values)
            {
                maxPower += powerValues.MaxPower;
                continuousPower += powerValues.ContinuousPower;
                regenerativeMaxPower += powerValues.RegenerativeMaxPower;
                regenerativeContinuousPower += powerValues.RegenerativeContinuousPower;
            }

            double? additionalMaxPower = null;
            double? additionalContinuousPower = null;

            if (input.IsAdditionalPowersChecked)
            {
                var (continuousPowerSum, maxPowerSum) = CalculateAdditionalPowersSum(input.AdditionalPowers);
                additionalMaxPower = maxPowerSum;
                additionalContinuousPower = continuousPowerSum;
            }

            return new SumOfPowerValues(Math.Max(maxPower, 0), continuousPower, regenerativeMaxPower, regenerativeContinuousPower, additionalMaxPower, additionalContinuousPower);
        }

        /// <summary>
        /// Starts from 2048 samples over the shortest cycle, with the step capped at 1. The step is
        /// widened if the longest cycle would need more samples than the cap below. Example: cycles
        /// of 2 and 10 give 2 / 2048 ≈ 0.000977 and about 10240 samples for the longest, so the
        /// step stays.
        /// </summary>
        public static double CalculateDeltaT(IEnumerable<PowerData> powerData)
        {
            var maxValueProbes = 2048; // number of probes per one signal cycle for max value calculation 
            double minTime = GetMinCycleTime(powerData);
            double maxTime = GetMaxCycleTime(powerData);

            var deltaT = Math.Min(minTime / maxValueProbes, 1);
            var maxProbeCount = 1.34217726e+08;

            // The cast truncates the sample count before comparing, and the new step makes the
            // longest cycle span exactly the cap.
            if ((long)(maxTime / deltaT) > maxProbeCount)
            {
                deltaT = maxTime / maxProbeCount;
            }

            return deltaT;
        }

        /// <summary>
        /// Both cycle-time helpers return 0 for an empty sequence instead of letting Min or Max
        /// throw.
        /// </summary>
        private static double GetMinCycleTime(IEnumerable<PowerData> powerData)
        {
            return !powerData.Any() ? 0 : powerData.Min(x => x.CycleTime);
        }

        private static double GetMaxCycleTime(IEnumerable<PowerData> powerData)
        {
            return !powerData.Any() ? 0 : powerData.Max(x => x.CycleTime);
        }
    }
}
