/*
 * An in-memory key/value store in which every member locks the same private dictionary, so each
 * call sees and leaves a whole state. Add and GetOrAdd both store through the indexer, which
 * overwrites an existing key rather than throwing on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Cache;

/// <summary>
/// Thread-safe in-memory <see cref="ICache{TKey,TValue}"/>: Add replaces an existing value,
/// GetKeyValue answers default for an unknown key.
/// </summary>
public class Cache<TKey, TValue> : ICache<TKey, TValue>
{
    private readonly Dictionary<TKey, TValue> _values = new();

    public IEnumerable<TKey> CacheKeys
    {
        get
        {
            lock (_values)
            {
                // The keys are copied to a new list while the lock is held, so callers can
                // enumerate them without the lock, and later Add or Remove calls do not change a
                // list already returned.
                return _values.Keys.ToList();
            }
        }
    }

    public void Add(TKey key, TValue value)
    {
        lock (_values)
        {
            _values[key] = value;
        }
    }

    public void Clear()
    {
        lock (_values)
        {
            _values.Clear();
        }
    }

    public bool ContainsKey(TKey key)
    {
        lock (_values)
        {
            return _values.ContainsKey(key);
        }
    }

    public TValue GetKeyValue(TKey key)
    {
        lock (_values)
        {
            return _values.TryGetValue(key, out var value) ? value : default;
        }
    }

    public TValue GetOrAdd(TKey key, TValue value)
    {
        // The value is already computed here, so the factory only hands it back; it is stored only
        // when the key is missing.
        return GetOrAdd(key, () => value);
    }

    public TValue GetOrAdd(TKey key, Func<TValue> valueFactory)
    {
        lock (_values)
        {
            if (!_values.TryGetValue(key, out var value))
            {
                // The factory runs while the lock is held, so other callers wait until it returns,
                // and it is called only for a missing key. If it throws, nothing is stored.
                value = valueFactory();
                _values[key] = value;
            }

            return value;
        }
    }

    public void RemoveValue(TKey key)
    {
        lock (_values)
        {
            _values.Remove(key);
        }
    }
}
