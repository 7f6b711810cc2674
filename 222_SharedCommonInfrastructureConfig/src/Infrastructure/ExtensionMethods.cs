/*
 * Collection helpers for deep-copying dictionaries and for equality and hashing of sequences that
 * tolerate null. The equality helpers treat two nulls as equal and exactly one null as unequal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// keyCloner and valueCloner have to be specified
        /// </summary>
        public static IDictionary<T1, T2> CloneDictionary<T1, T2>(this IDictionary<T1, T2> input, Func<T1, T1> keyCloner, Func<T2, T2> valueCloner)
        {
            if (keyCloner == null || valueCloner == null)
            {
                // Missing cloners yield null, not a shallow copy.
                return null;
            }

            var clone = new Dictionary<T1, T2>(input.Keys.Count);
            foreach (var sourceElem in input)
            {
                var key = keyCloner.Invoke(sourceElem.Key);
                var val = valueCloner.Invoke(sourceElem.Value);
                // Add throws if two cloned keys are equal; the copy uses the default comparer for
                // T1, not the input's comparer.
                clone.Add(key, val);
            }

            return clone;
        }

        public static int GetEnumerableHashCode<T>(this IEnumerable<T> input)
        {
            if (input == null)
            {
                return 0;
            }

            var arr = input as T[] ?? input.ToArray();
            if (arr.Length < 1)
            {
                return 1;
            }

            // The fold depends on order: hashes 2 then 3 give 2 * -7919 + 3 = -15835. Null items
            // count as 0, and an empty sequence returns 1 so that it differs from null, which
            // returns 0.
            return arr
            .Select(item => (object)item == null ? 0 : item.GetHashCode())
            .Aggregate((total, nextCode) => (total * -7919) + nextCode);
        }

        public static bool SequenceEqualSafe<TSource>(
            this IEnumerable<TSource> first,
            IEnumerable<TSource> second)
        {
            // both null
            if (first == null && second == null)
            {
                return true;
            }

            // one of them is null
            if (first == null || second == null)
            {
                return false;
            }

            return first.SequenceEqual(second);
        }

        public static bool DictionariesEqual<T, TS>(
            this IDictionary<T, TS> first,
            IDictionary<T, TS> second)
        {
            if (first != null && second != null)
            {
                // Entries are compared as KeyValuePairs in enumeration order, so dictionaries with
                // the same contents that enumerate differently count as unequal.
                if (!first.SequenceEqualSafe(second))
                {
                    return false;
                }
            }
            else if (first != null || second != null)
            {
                return false;
            }
            // both null
            return true;
        }
    }
}
