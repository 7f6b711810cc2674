namespace Cyravex.Collections
{
    /// <summary>
    /// Sequence helper that stops at a given item.
    /// </summary>
    public static class EnumerableUntilExtensions
    {
        /// <summary>
        /// Takes the items up to and including the first one that matches the predicate; with no
        /// match, the whole sequence.
        /// </summary>
        public static IEnumerable<T> Until<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            foreach (var item in source)
            {
                yield return item;

                if (predicate(item))
                    yield break;
            }
        }
    }
}
