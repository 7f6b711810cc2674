/*
 * Static assertion helpers for sequences, each throwing CollectionAssertException on mismatch.
 * Inputs are copied into lists first, so lazy sequences are enumerated once. They fall into three
 * kinds of check. Unordered value equality is used by AreEqual and Contains. Positional reference
 * identity is used by AreSame and AreNotSame. Containment is used by the Contains overloads.
 */
using Cyravex.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Test
{
    public class EnumerableAssert
    {
        #region static methods
        /// <summary>
        /// Asserts that two collections have the same number of elements and contain the same elements.
        /// </summary>
        public static void AreEqual<T>(IEnumerable<T> expected, IEnumerable<T> actual)
        {
            var expectedList = expected.ToList();
            var actualList = actual.ToList();

            // Lengths must match before membership is tested, so [a] against [a, a] fails here.
            if (expectedList.Count != actualList.Count)
                throw new CollectionAssertException("actual is different from expected");

            // The comparer built from Equals makes the test ignore order; it fails if some
            // expected item has no match in actual.
            if (expectedList.Except(actualList, new LambdaComparer<T>((e,a) => e.Equals(a))).Any())
                throw new CollectionAssertException("actual is different from expected");
        }

        public static void AreEqual<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> expected, IEnumerable<KeyValuePair<TKey, TValue>> actual)
        {
            var expectedList = expected.ToList();
            var actualList = actual.ToList();

            if (expectedList.Count != actualList.Count)
                throw new CollectionAssertException("actual is different from expected");

            // Each expected pair only needs some matching pair in actual, so duplicates are not
            // counted. For example, [p, p, q] against [p, q, q] passes, because the counts are 3
            // and 3 and p and q are each found.
            if (!expectedList.All(e => actualList.Any(a => a.Equals(e))))
                throw new CollectionAssertException("actual is different from expected");
        }

        public static void AreNotSame<T>(IEnumerable<T> expected, IEnumerable<T> actual)
        {
            expected = expected.ToList();
            actual = actual.ToList();

            var exp = expected.GetEnumerator();
            var act = actual.GetEnumerator();

            // Items are paired by position, and at every position they must be different
            // references. A shorter or longer actual throws.
            while (exp.MoveNext())
            {
                if (!act.MoveNext())
                    throw new CollectionAssertException("actual is different from expected");

                // ReSharper disable once PossibleUnintendedReferenceComparison
                if ((object)exp.Current == (object)act.Current)
                    throw new CollectionAssertException("actual is different from expected");
            }

            // Any item left in actual after expected runs out means the lengths differ.
            if (act.MoveNext())
                throw new CollectionAssertException("actual is different from expected");
        }

        public static void AreSame<T>(IEnumerable<T> expected, IEnumerable<T> actual)
        {
            expected = expected.ToList();
            actual = actual.ToList();

            var exp = expected.GetEnumerator();
            var act = actual.GetEnumerator();

            // The same walk as AreNotSame, but here each position must hold the very same
            // reference.
            while (exp.MoveNext())
            {
                if (!act.MoveNext())
                    throw new CollectionAssertException("actual is different from expected");

                // ReSharper disable once PossibleUnintendedReferenceComparison
                if ((object)exp.Current != (object)act.Current)
                    throw new CollectionAssertException("actual is different from expected");
            }

            if (act.MoveNext())
                throw new CollectionAssertException("actual is different from expected");
        }

        public static void Contains<T>(IEnumerable<T> expected, IEnumerable<T> actual)
        {
            actual = actual.ToList();

            // Every expected item must appear in actual under default equality. Extra items in
            // actual are allowed.
            if (expected.Any(item => !actual.Contains(item)))
                throw new CollectionAssertException("actual does not contain all elements of expected");
        }

        /// <summary>
        /// Asserts whether elements contains a specific element.
        /// </summary>
        public static void Contains<T>(IEnumerable<T> elements, T element)
        {
            // Matching calls Equals on each item in elements with the element as its argument.
            if (elements.Any(e => e.Equals(element)))
                return;
            throw new CollectionAssertException("elements does not contain element");
        }

        public static void Contains<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> expected, IEnumerable<KeyValuePair<TKey, TValue>> actual)
        {
            // The copy into a dictionary makes duplicate keys in actual throw. After that, each
            // expected pair must match both the key and the value.
            actual = actual.ToDictionary(p => p.Key, p => p.Value);

            if (expected.Any(pair => !actual.Contains(pair)))
                throw new CollectionAssertException("actual does not contain all elements of expected");
        }
        #endregion
    }
}
