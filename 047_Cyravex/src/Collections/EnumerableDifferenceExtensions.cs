// GetDifference (missing from the first commit; written from its callers in 080's navigation tree, which ask whether the
// current selection differs from the one the tree holds).
namespace Cyravex.Collections
{
    /// <summary>
    /// The items that only one of two sequences holds.
    /// </summary>
    public static class EnumerableDifferenceExtensions
    {
        /// <summary>
        /// The items of <paramref name="source" /> that <paramref name="other" /> lacks, then those of
        /// <paramref name="other" /> that <paramref name="source" /> lacks (by Equals); a null source counts as empty.
        /// </summary>
        public static IEnumerable<T> GetDifference<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            var first = (source ?? Enumerable.Empty<T>()).ToList();
            var second = other.ToList();
            return first.Except(second).Concat(second.Except(first)).ToList();
        }
    }
}
