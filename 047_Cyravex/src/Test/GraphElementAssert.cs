/*
 * Compares two graph elements through their public instance properties, including inherited ones,
 * and throws GraphElementAssertException when they differ. Values that are themselves graph
 * elements are compared recursively. Other values are compared either through scalar pair equality
 * or through Equals.
 */
using System;
using Cyravex.Graph;
using System.Linq;
using System.Reflection;

namespace Cyravex.Test
{
    public static class GraphElementAssert
    {
        private static bool AreEqualGraphElements(IGraphElement expected, IGraphElement actual)
        {
            const BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
            var expectedList = expected.GetProperties(true, bindingFlags).ToList();
            var actualList = actual.GetProperties(true, bindingFlags).ToList();

            // Both elements must expose the same number of properties before any names or values
            // are compared.
            if (expectedList.Count != actualList.Count)
            {
                return false;
            }

            foreach (var pair in expectedList)
            {
                var actualPair = actualList.FirstOrDefault(ap => ap.Key.Equals(pair.Key));

                // The default pair from FirstOrDefault has a null key, so an empty or null key
                // here means actual lacks that property.
                if (string.IsNullOrEmpty(actualPair.Key))
                {
                    return false;
                }

                // When either side is null, both must be null; two nulls count as equal and skip
                // the remaining checks.
                if (pair.Value == null || actualPair.Value == null)
                {
                    if (pair.Value == null != (actualPair.Value == null))
                    {
                        return false;
                    }
                    continue;
                }

                if (pair.Value.IsScalarType())
                {
                    // For scalar values, the whole actual list is searched for a pair equal to the
                    // expected pair, key and value together.
                    if (!actualList.Any(ap => ap.EqualsAcceptsNull(pair)))
                        return false;
                }
                else
                {
                    var expectedElement = pair.Value as IGraphElement;
                    var actualElement = actualPair.Value as IGraphElement;

                    // When both values are graph elements, their own properties are compared
                    // recursively, and a nested difference fails the whole comparison.
                    if (expectedElement != null && actualElement != null)
                    {
                        if (AreEqualGraphElements(expectedElement, actualElement))
                        {
                            continue;
                        }
                        return false;
                    }

                    // All other values fall back to the expected value's Equals.
                    if (!pair.Value.Equals(actualPair.Value))
                        return false;
                }
            }

            return true;
        }
        #region static methods

        public static void AreEqual(IGraphElement expected, IGraphElement actual)
        {
            if (!AreEqualGraphElements(expected, actual))
                throw new GraphElementAssertException("actual is different from expected");
        }
        #endregion
    }
}
