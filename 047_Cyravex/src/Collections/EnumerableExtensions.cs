namespace Cyravex.Collections
{
    /// <summary>
    /// Small sequence helpers.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// A sequence holding just this item.
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        public static Queue<T> ToQueue<T>(this IEnumerable<T> source)
        {
            return new Queue<T>(source);
        }

        /// <summary>
        /// Runs <paramref name="action" /> on each item of the sequence, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
