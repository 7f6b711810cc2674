using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Extensions
{
    /// <summary>
    ///     This class holds extension functions for enumerables.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        ///     Returns the input IEnumerable without non numeric doubles.
        /// </summary>
        /// <param name="enumerable"></param>
        /// <returns></returns>
        public static IEnumerable<double> FilterNotANumber(this IEnumerable<double> enumerable)
        {
            // Only NaN is removed. Positive and negative infinity pass through, and the filtering
            // is lazy, so it runs when the result is enumerated.
            return enumerable.Where(x => !double.IsNaN(x));
        }

        /// <summary>
        ///     Returns the input IEnumerable without null references.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerable"></param>
        /// <returns></returns>
        public static IEnumerable<T> FilterNull<T>(this IEnumerable<T> enumerable) where T : class
        {
            // Only null references are dropped, and the order of the remaining items is kept.
            // Filtering happens lazily, on enumeration.
            return enumerable.Where(x => x != null).Cast<T>();
        }

        /// <summary>
        ///     Returns the input Ienumerable without whitespaces plus null.
        /// </summary>
        /// <param name="enumerable"></param>
        /// <returns></returns>
        public static IEnumerable<string> FilterNullOrWhitespace(this IEnumerable<string> enumerable)
        {
            // This removes null, empty and whitespace-only strings. Strings that are kept are not
            // trimmed, so text with leading or trailing spaces comes through unchanged.
            return enumerable.Where(x => !string.IsNullOrWhiteSpace(x));
        }
    }
}
