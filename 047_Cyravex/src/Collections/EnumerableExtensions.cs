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
    }
}
