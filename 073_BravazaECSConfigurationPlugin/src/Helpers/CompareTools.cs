/*
 * Provides null-tolerant sequence equality and hash helpers for the value types' Equals and
 * GetHashCode overrides. ListCompare treats two nulls as equal and one null as unequal, and
 * otherwise compares elements pairwise in order. ListHash folds the elements in order, so it
 * respects the same order sensitivity. The dictionary hashes XOR the key and value hashes instead,
 * so they do not depend on enumeration order.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bravaza.ECS.ConfigurationPlugin.Helpers
{
    static class CompareTools
    {
        public static bool ListCompare<T>(IReadOnlyList<T> a, IReadOnlyList<T> b)
        {
            if (a is null && b is null)
            {
                return true;
            }

            if (a is null || b is null)
            {
                return false;
            }

            return a.SequenceEqual(b);
        }

        public static bool ListCompare<T>(IReadOnlyList<T> a, IReadOnlyList<T> b, IEqualityComparer<T> comparer)
        {
            if (a is null && b is null)
            {
                return true;
            }

            if (a is null || b is null)
            {
                return false;
            }

            return a.SequenceEqual(b, comparer);
        }

        public static int ListHash<T>(IReadOnlyList<T> list)
        {
            HashCode hash = new HashCode();
            if (list is null)
            {
                // A null list hashes the same as an empty one; ListCompare still treats them as
                // unequal, which a hash is allowed to do.
                return hash.ToHashCode();
            }
            foreach (T item in list)
            {
                hash.Add(item);
            }
            int retVal = hash.ToHashCode();
            return retVal;
        }

        public static int ListHash<T>(IReadOnlyList<T> list, IEqualityComparer<T> comparer)
        {
            HashCode hash = new HashCode();
            foreach (T item in list)
            {
                // Each element's hash comes from the supplied comparer, so lists that the comparer
                // overload of ListCompare finds equal also hash equal.
                hash.Add(comparer.GetHashCode(item));
            }
            int retVal = hash.ToHashCode();
            return retVal;
        }

        public static int DictionaryHash<S, T>(IDictionary<S, T> dict)
        {
            int cd = 0;
            foreach (var pair in dict)
            {
                // XOR is order-independent but self-cancelling: an int key 5 with int value 5
                // contributes 5 ^ 5 = 0, the same as an empty dictionary.
                cd ^= pair.Key.GetHashCode();
                if (pair.Value is not null)
                {
                    // A null value adds nothing, so a key mapped to null hashes like a key alone.
                    cd ^= pair.Value.GetHashCode();
                }
            }
            return cd;
        }

        public static int DictionaryOfDictionaryHash<S, T, U>(IDictionary<S, IDictionary<T, U>> dict)
        {
            int cd = 0;
            foreach (var pair in dict)
            {
                cd ^= pair.Key.GetHashCode();
                if (pair.Value is not null)
                {
                    // Inner dictionaries are hashed recursively with the same XOR scheme and then
                    // folded into the outer total.
                    cd ^= CompareTools.DictionaryHash(pair.Value);
                }
            }
            return cd;
        }
    }

}
