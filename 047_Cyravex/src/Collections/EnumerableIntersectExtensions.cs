namespace Cyravex.Collections
{
    /// <summary>
    /// Intersection of two sequences of different types by a key.
    /// </summary>
    public static class EnumerableIntersectExtensions
    {
        /// <summary>
        /// The items of <paramref name="source" /> whose key is also the key of an item of <paramref name="other" />,
        /// each once and in source order, combined with the first such item by <paramref name="resultSelector" />.
        /// </summary>
        public static IEnumerable<TResult> Intersect<TSource, TOther, TKey, TResult>(this IEnumerable<TSource> source, IEnumerable<TOther> other,
            Func<TSource, TKey> sourceKeySelector, Func<TOther, TKey> otherKeySelector, Func<TSource, TOther, TResult> resultSelector)
        {
            var byKey = new Dictionary<TKey, TOther>();
            foreach (var item in other)
            {
                byKey.TryAdd(otherKeySelector(item), item);
            }

            foreach (var item in source)
            {
                if (byKey.TryGetValue(sourceKeySelector(item), out var match))
                {
                    yield return resultSelector(item, match);
                }
            }
        }
    }
}
