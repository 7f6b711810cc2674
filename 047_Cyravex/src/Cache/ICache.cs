/*
 * Declares a keyed cache contract that exposes its keys and supports adding, lookup, membership
 * checks, get-or-add by value or by factory delegate, removal and clearing.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Cache;

public interface ICache<TKey, TValue>
{
    #region Properties

    IEnumerable<TKey> CacheKeys { get; }

    #endregion

    #region public methods

    void Add(TKey key, TValue value);
    void Clear();
    bool ContainsKey(TKey key);
    TValue GetKeyValue(TKey key);
    TValue GetOrAdd(TKey key, TValue value);
    TValue GetOrAdd(TKey key, Func<TValue> valueFactory);
    void RemoveValue(TKey key);

    #endregion
}
