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

        /// <summary>
        /// The sequence followed by one more item (275's safety channels append a group, or an empty slot, this way).
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, T item)
        {
            foreach (var element in source)
            {
                yield return element;
            }

            yield return item;
        }

        public static Queue<T> ToQueue<T>(this IEnumerable<T> source)
        {
            return new Queue<T>(source);
        }

        /// <summary>
        /// The items and, level by level, their descendants as given by <paramref name="children" /> (breadth first).
        /// </summary>
        public static IEnumerable<T> BreadthFlatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> children)
        {
            var queue = new Queue<T>(source);
            while (queue.Count > 0)
            {
                var item = queue.Dequeue();
                yield return item;
                foreach (var child in children(item) ?? Enumerable.Empty<T>())
                {
                    queue.Enqueue(child);
                }
            }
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
