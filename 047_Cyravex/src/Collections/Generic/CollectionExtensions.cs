namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Adding and removing several items of a collection in one call.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds each of the items, in order.
        /// </summary>
        public static void Add<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Adds the key and value of the pair.
        /// </summary>
        public static void Add<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, KeyValuePair<TKey, TValue> pair)
        {
            dictionary.Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Removes each of the items (one occurrence each).
        /// </summary>
        public static void Remove<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Remove(item);
            }
        }
    }
}
