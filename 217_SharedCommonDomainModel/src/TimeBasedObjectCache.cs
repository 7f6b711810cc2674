/*
 * Keeps values in a size-bounded cache and records, for each key, the UTC time it was last written
 * or read through Get. AddOrUpdate trims the least recently touched entries once the count exceeds
 * the limit, and GetOrCreate builds missing values through a caller-supplied factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
   
namespace Shared.Common.DomainModel
{
    public sealed class TimeBasedObjectCache<TKey, TValue>
    {
        private const int DefaultMaxEntries = 100;

        private readonly Dictionary<TKey,TValue> _objects;
        /// <summary>
        /// Holds the same keys as _objects, and eviction sorts on these times.
        /// </summary>
        private readonly Dictionary<TKey,DateTime> _accesTimes;
        private readonly int _maxEntries;

        public TimeBasedObjectCache() : this(DefaultMaxEntries, null)
        {}
        public TimeBasedObjectCache(int maxEntries) : this(maxEntries, null)
        {}
        public TimeBasedObjectCache(IEqualityComparer<TKey> comparer) : this(DefaultMaxEntries, comparer)
        {}
        public TimeBasedObjectCache(int maxEntries, IEqualityComparer<TKey> comparer)
        {
            _maxEntries = maxEntries;
            _objects = new Dictionary<TKey, TValue>(maxEntries, comparer);
            _accesTimes = new Dictionary<TKey, DateTime>(maxEntries, comparer);
        }

        public int Count { get { return _objects.Count; } }

        public void Clear()
        {
            _objects.Clear();
            _accesTimes.Clear();
        }

        public bool Remove(TKey key)
        {
            return _objects.Remove(key) && _accesTimes.Remove(key);
        }

        public void AddOrUpdate(TKey key, TValue value)
        {
            // The check runs before inserting, so the cache can reach maxEntries + 1 entries. With
            // a limit of 100, the insert at count 101 first drops the 10 oldest, and any limit
            // under 10 drops one.
            if (_objects.Count > _maxEntries)
            {
                RemoveOldest(Math.Max(1, _maxEntries / 10));
            }

            _objects[key] = value;
            _accesTimes[key] = DateTime.UtcNow;
        }

        public TValue Get(TKey key)
        {
            _accesTimes[key] = DateTime.UtcNow;
            return _objects[key];
        }

        private void RemoveOldest(int count)
        {
            // ToArray snapshots the keys, so removing them does not disturb the ongoing
            // enumeration.
            foreach (var kv in _accesTimes.OrderBy(x => x.Value).Take(count).Select(x => x.Key).ToArray())
            {
                _objects.Remove(kv);
                _accesTimes.Remove(kv);
            }
        }

        public bool ContainsKey(TKey key)
        {
            // A null key reports false instead of reaching the dictionary lookup.
            return key != null && _objects.ContainsKey(key);
        }
        
        public TValue GetOrCreate(TKey key, Func<TValue> creator)
        {
            if (ContainsKey(key))
            {
                // A hit here reads _objects directly, so unlike Get it leaves the access time
                // unchanged.
                return _objects[key];
            }

            var value = creator.Invoke();

            AddOrUpdate(key, value);

            return value;
        }
    }
}
