namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Lookups and bulk operations on dictionaries and stacks/queues used throughout the library.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value under the key, or the default value when the key is missing.
        /// </summary>
        public static TValue GetKeyValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return key != null && dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }

        /// <summary>
        /// A new dictionary with the entries of both; where both have a key, the value of <paramref name="other" /> wins.
        /// </summary>
        public static IDictionary<TKey, TValue> Aggregate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
        {
            var result = new Dictionary<TKey, TValue>(dictionary);
            result.AddRange(other, true);
            return result;
        }

        /// <summary>
        /// Adds the key or replaces its value.
        /// </summary>
        public static void SetKeyValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        /// <summary>
        /// Copies every entry into the target, replacing values of keys it has already.
        /// </summary>
        public static void CopyTo<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> target)
        {
            foreach (var pair in source.ToList())
            {
                target[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Adds the entries of <paramref name="items" />; with <paramref name="overwrite" /> an
        /// existing key takes the new value, else it keeps its value.
        /// </summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> items, bool overwrite = false)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                if (overwrite || !dictionary.ContainsKey(item.Key))
                {
                    dictionary[item.Key] = item.Value;
                }
            }
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Add(item);
            }
        }

        public static void Enqueue<T>(this Queue<T> queue, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                queue.Enqueue(item);
            }
        }

        public static void Push<T>(this Stack<T> stack, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                stack.Push(item);
            }
        }
    }

    /// <summary>
    /// A list that holds scalar values only (checked through <see cref="CheckScalarType" /> when set).
    /// </summary>
    [Serializable]
    public class ScalarTypeList<T> : List<T>, IScalarTypeCollection<T>
    {
        public ScalarTypeList()
        {
        }

        public ScalarTypeList(IEnumerable<T> items) : base(items)
        {
        }

        public event Func<T, bool> CheckScalarType;

        public new void Add(T item)
        {
            if (CheckScalarType != null && !CheckScalarType(item))
            {
                throw new ArgumentException("value is not scalar");
            }

            base.Add(item);
        }
    }

    /// <summary>
    /// A dictionary whose values are scalars.
    /// </summary>
    public interface IScalarTypeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
    }

    [Serializable]
    public class ScalarTypeDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IScalarTypeDictionary<TKey, TValue>
    {
    }
}
