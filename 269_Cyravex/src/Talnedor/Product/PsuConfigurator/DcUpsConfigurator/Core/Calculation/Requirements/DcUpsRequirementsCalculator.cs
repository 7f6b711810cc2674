/*
 * Works out which DcUps requirement values still lead to at least one match from
 * IDcUpsCalculator.BestMatchesFor, given the values already chosen. CalculatePossibleValues tries
 * each predefined ambient temperature, buffer voltage and target lifetime against the current
 * requirements and keeps the values that match. It then binary-searches the highest current and
 * duration that still match, bounded by the constructor's restrictions, and returns all of this as
 * a narrowed restrictions object.
 */
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements
{
    internal class DcUpsRequirementsCalculator
    {
        /// <summary>
        /// The full range: it supplies the candidate predefined values and the upper bounds for
        /// both searches, and is only read.
        /// </summary>
        private readonly DcUpsRequirementsRestrictions _allPossibleValues;
        private readonly IDcUpsCalculator _dcUpsCalculator;

        public DcUpsRequirementsCalculator(DcUpsRequirementsRestrictions allPossibleValues, IDcUpsCalculator dcUpsCalculator)
        {
            _allPossibleValues = allPossibleValues;
            _dcUpsCalculator = dcUpsCalculator;
        }

        public DcUpsRequirementsRestrictions CalculatePossibleValues(DcUpsRequirements currentRequirements)
        {
            var requirementsPermutations = Permutations(currentRequirements);

            // Each set starts with the current value, so the value already chosen stays in the
            // result even if no permutation matches.
            var possibleTemperatures = new HashSet<ValueWithUnit> { currentRequirements.AmbientTemperature };
            var possibleVoltages = new HashSet<ValueWithUnit> { currentRequirements.MinimumBufferVoltage };
            var possibleLifetimes = new HashSet<ValueWithUnit> { currentRequirements.TargetLifeTime };

            foreach (var permutationRequirement in requirementsPermutations)
            {
                // A permutation differs from the current requirements in one parameter only, so if
                // that value is already in its set the calculator call is skipped. For example,
                // the permutation that carries the current temperature is always skipped.
                if (possibleTemperatures.Contains(permutationRequirement.AmbientTemperature)
                    && possibleVoltages.Contains(permutationRequirement.MinimumBufferVoltage)
                    && possibleLifetimes.Contains(permutationRequirement.TargetLifeTime))
                    continue;

                // A match adds all three values, but the two unchanged ones are already present,
                // so only the varied value is effectively added.
                if (_dcUpsCalculator.BestMatchesFor(permutationRequirement).Any())
                {
                    possibleTemperatures.Add(permutationRequirement.AmbientTemperature);
                    possibleVoltages.Add(permutationRequirement.MinimumBufferVoltage);
                    possibleLifetimes.Add(permutationRequirement.TargetLifeTime);
                }
            }

            var possiblePredefinedValues = new Dictionary<DcUpsRequirementsParameter, IList<ValueWithUnit>>
            {
                [DcUpsRequirementsParameter.AmbientTemperature] = possibleTemperatures.ToList(),
                [DcUpsRequirementsParameter.MinimumBufferVoltage] = possibleVoltages.ToList(),
                [DcUpsRequirementsParameter.TargetLifeTime] = possibleLifetimes.ToList()
            };

            var maxDuration = CalculateMaxDuration(currentRequirements);
            var maxCurrent = CalculateMaxCurrent(currentRequirements);
            return new DcUpsRequirementsRestrictions(maxCurrent, maxDuration, possiblePredefinedValues);
        }

        /// <summary>
        /// Yields nothing when duration or current is unset, and the predefined lists then hold
        /// only the current values. Otherwise it varies one parameter at a time and keeps the other
        /// two as chosen, rather than forming every combination.
        /// </summary>
        private IEnumerable<DcUpsRequirements> Permutations(DcUpsRequirements currentRequirements)
        {
            if (currentRequirements.Duration.IsNull)
            {
                yield break;
            }

            if (currentRequirements.Current.IsNull)
            {
                yield break;
            }

            var possibleTemperatures = PossibleValues(DcUpsRequirementsParameter.AmbientTemperature);
            var possibleBufferVoltages = PossibleValues(DcUpsRequirementsParameter.MinimumBufferVoltage);
            var possibleTargetLifetimes = PossibleValues(DcUpsRequirementsParameter.TargetLifeTime);

            foreach (var temperature in possibleTemperatures)
            {
                yield return new DcUpsRequirements(currentRequirements) { AmbientTemperature = temperature };
            }

            foreach (var bufferVoltage in possibleBufferVoltages)
            {
                yield return new DcUpsRequirements(currentRequirements) { MinimumBufferVoltage = bufferVoltage };
            }

            foreach (var targetLifetime in possibleTargetLifetimes)
            {
                yield return new DcUpsRequirements(currentRequirements) { TargetLifeTime = targetLifetime };
            }
        }

        /// <summary>
        /// A parameter missing from the restrictions gives an empty list and so adds no
        /// permutations.
        /// </summary>
        private IList<ValueWithUnit> PossibleValues(DcUpsRequirementsParameter forParameter)
        {
            if (_allPossibleValues.PossiblePredefinedValues.TryGetValue(forParameter, out var possible))
            {
                return possible;
            }

            return new List<ValueWithUnit>();
        }

        /// <summary>
        /// Looks in [min, max], on a grid of 10^-digits (step 1 by default), for a value that
        /// passes the check while the next step fails. When both fail, max moves below mid;
        /// otherwise min moves above it. E.g. min 10, max 20, valid up to 13: 15 fails so max
        /// becomes 14; 12 and 13 pass so min becomes 13; 14 fails so max becomes 13; 13 passes and
        /// 14 fails, so 13 is returned.
        /// </summary>
        private ValueWithUnit BinarySearchNumber(ValueWithUnit min, ValueWithUnit max, Func<ValueWithUnit, bool> isValueValidFunc,
    int digitsAfterCommaGranularity = 0)
        {
            var unit = min.Unit;
            var granularityUnit = Math.Pow(10, digitsAfterCommaGranularity);
            var tolerance = 1d / granularityUnit;
            var lastMidIsValid = true;

            while (min <= max)
            {
                var mid = (Math.Ceiling(((min + max) / 2d).AsDouble() * granularityUnit) / granularityUnit).As(unit);
                var isMidValid = isValueValidFunc.Invoke(mid);
                var isMidPlusToleranceValid = isValueValidFunc.Invoke(mid + tolerance.As(unit));

                if (isMidValid && !isMidPlusToleranceValid)
                {
                    return mid;
                }
                else if (!isMidValid && !isMidPlusToleranceValid)
                {
                    max = (mid - tolerance.As(unit)).AsDouble().As(unit);
                    lastMidIsValid = true;
                }
                else
                {
                    min = (mid + tolerance.As(unit));
                    lastMidIsValid = false;
                }
            }

            // Reached only when no boundary was found. If min was raised last, max is returned
            // (10..20 all valid ends with 20); if max was lowered last, min is returned (none
            // valid ends with 10, the starting value).
            return lastMidIsValid ? min : max;
        }

        /// <summary>
        /// Searches upward from the current value and varies only the current, keeping every other
        /// requirement as it is.
        /// </summary>
        private ValueWithUnit CalculateMaxCurrent(DcUpsRequirements currentRequirements)
        {
            return BinarySearchNumber(currentRequirements.Current, _allPossibleValues.MaxCurrent, valueToCheck =>
            {
                var requirement = new DcUpsRequirements(currentRequirements)
                {
                    Current = valueToCheck
                };

                return _dcUpsCalculator.BestMatchesFor(requirement).Any();
            });
        }

        private ValueWithUnit CalculateMaxDuration(DcUpsRequirements currentRequirements)
        {
            return BinarySearchNumber(currentRequirements.Duration, _allPossibleValues.MaxDuration, valueToCheck =>
            {
                var requirement = new DcUpsRequirements(currentRequirements)
                {
                    Duration = valueToCheck
                };

                return _dcUpsCalculator.BestMatchesFor(requirement).Any();
            });
        }
    }
}
