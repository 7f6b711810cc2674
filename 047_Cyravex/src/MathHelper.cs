/*
 * Generic combination helpers plus small numeric utilities. FindLowestWeightedCombinations chains
 * the others: CreateRepeatedValueSets orders values by weight and yields runs of copies of each,
 * CreateDistinctCombinations turns those runs into single sets and pairs and filters them, and the
 * survivors are grouped by a caller-supplied key so that the lowest-keyed group can be returned.
 * The repeat helpers are lazy iterators that do nothing until enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Annotations;

namespace Cyravex
{
    public static class MathHelper
    {
        #region Enums

        public enum SortOrder
        {
            Ascending,
            Descending
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Yields each set alone, then each set joined with every later set, keeping those the
        /// predicate accepts; sets A, B, C give A, A+B, A+C, B, B+C, C in that order.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> CreateDistinctCombinations<T>(IEnumerable<IEnumerable<T>> valueSets,
            Func<IEnumerable<T>, bool> predicate)
        {
            var valueSetsList = valueSets.ToList();
            for (var i = 0; i < valueSetsList.Count; i++)
            {
                var currentSet = valueSetsList[i].ToList();
                if (predicate(currentSet))
                    yield return currentSet;
                for (var j = i + 1; j < valueSetsList.Count; j++)
                {
                    var remainingSet = valueSetsList[j].ToList();
                    var newSet = new List<T>();
                    newSet.AddRange(currentSet);
                    newSet.AddRange(remainingSet);
                    if (predicate(newSet))
                        yield return newSet;
                }
            }
        }

        /// <summary>
        /// As an iterator, this method checks its arguments only when enumeration starts, not at
        /// the call.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> CreateRepeatedValueSets<T, TValue>(IEnumerable<T> values,
            Func<T, TValue> valuePredicate, SortOrder order = SortOrder.Ascending) where TValue : struct
        {
            if (values == null) throw new ArgumentNullException("values");
            if (!typeof (TValue).IsNumeric()) throw new ArgumentException("TValue is not a numeric type");

            var orderedValues = (order == SortOrder.Ascending ? values.OrderBy(valuePredicate) : values.OrderByDescending(valuePredicate)).ToList();
            var highestValue = orderedValues.Max(valuePredicate);
            foreach (var value in orderedValues)
            {
                // With fill true the run keeps adding copies while the running weight is LessThan
                // the highest weight, so the last copy may carry the total past it.
                var set = RepeatWeightedObject(value, valuePredicate, highestValue, true).ToList();
                yield return set;

                var count = set.Count();
                // Shorter runs of the same value follow, down to a single copy; a run of 3 yields
                // sets of 3, then 2, then 1.
                for (var i = count - 1; i >= 1; i--)
                {
                    var newSet = RepeatValue(set.First(), i).ToList();
                    yield return newSet;
                }
            }
        }

        public static IGrouping<TValue, IEnumerable<T>> FindLowestWeightedCombinations<T, TValue>(IEnumerable<T> values,
            Func<IEnumerable<T>, bool> combinationPredicate, Func<T, TValue> weightPredicate,
            Func<IEnumerable<T>, TValue> groupPredicate) where TValue : struct
        {
            values = values.ToList();
            var repeatedValueSets = CreateRepeatedValueSets(values, weightPredicate, SortOrder.Ascending);
            var distinctCombinations = CreateDistinctCombinations(repeatedValueSets, combinationPredicate);
            // This ToList drives the whole lazy pipeline, so argument exceptions from
            // CreateRepeatedValueSets surface here.
            var valueSetList = distinctCombinations.ToList();
            var groups = valueSetList.GroupBy(groupPredicate).ToList();
            var orderedGroups = groups.OrderBy(g => g.Key).ToList();
            // First throws InvalidOperationException if no combination passed the predicate;
            // otherwise the group with the smallest key is returned.
            var firstGroup = orderedGroups.First();
            return firstGroup;
        }

        public static IEnumerable<T> RepeatValue<T>(T value, int quantity)
        {
            for (var i = 0; i < quantity; i++)
                yield return value;
        }

        /// <summary>
        /// With fill false the sequence stops before a copy that would take the total GreaterThan
        /// sum; with fill true the last copy may pass sum.
        /// </summary>
        public static IEnumerable<T> RepeatValue<T>(T value, T sum, bool fill) where T : struct
        {
            for (var i = default (T); i.LessThan(sum); i = i.Add(value))
            {
                if (!fill && i.Add(value).GreaterThan(sum)) yield break;

                yield return value;
            }
        }

        public static IEnumerable<T> RepeatWeightedObject<T, TValue>(T obj, Func<T, TValue> weightPredicate, TValue sum,
            bool fill) where TValue : struct
        {
            for (var i = default (TValue); i.LessThan(sum); i = i.Add(weightPredicate(obj)))
            {
                if (!fill && i.Add(weightPredicate(obj)).GreaterThan(sum)) yield break;

                yield return obj;
            }
        }

        #endregion

        [Pure]
        public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
        {
            if (val.CompareTo(min) < 0) return min;
            if (val.CompareTo(max) > 0) return max;
            return val;
        }

        #region Misc methods

        /// <summary>
        /// Returns the smallest element not below number, or -1 if there is none; for 5 and {9, 3,
        /// 7} the ascending walk skips 3 and returns 7.
        /// </summary>
        public static int GetClosestHigerNumber(int number, IEnumerable<int> numbers)
        {
            foreach (var n in numbers.OrderBy(n => n))
            {
                if (n < number) continue;
                if (number == n || n > number)
                {
                    return n;
                }
            }
            return -1;
        }

        public static double GetClosestHigerNumber(double number, IEnumerable<double> numbers)
        {
            foreach (var n in numbers.OrderBy(n => n))
            {
                if (n < number) continue;
                if (n >= number)
                {
                    return n;
                }
            }
            return -1;
        }

        /// <summary>
        /// Mirror image of GetClosestHigerNumber: walks downward and returns the largest element
        /// not above number, or -1 if there is none.
        /// </summary>
        public static int GetClosestLowerNumber(int number, IEnumerable<int> numbers)
        {
            foreach (var n in numbers.OrderByDescending(n => n))
            {
                if (n > number) continue;
                if (number == n || n < number)
                {
                    return n;
                }
            }
            return -1;
        }

        /// <summary>
        ///     Calculates the greatest common divisor using the euclidean algorythm
        /// </summary>
        /// <param name="numbers">The numbers whose greatest common divisor is calculated.</param>
        /// <returns>The greatest common divisor of all numbers.</returns>
        public static int GreatestCommonDivisor(params int[] numbers)
        {
            // Declared as null first so that the lambda can refer to itself recursively.
            Func<int, int, int> gcd = null;
            gcd = (a, b) => b == 0 ? a : gcd(b, a % b);
            // Aggregate folds pairwise: 12, 18, 8 gives gcd(12, 18) = 6, then gcd(6, 8) = 2; an
            // empty array throws InvalidOperationException.
            return numbers.Aggregate(gcd);
        }

        #endregion
    }
}
