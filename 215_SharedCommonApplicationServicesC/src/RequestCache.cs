/*
 * Keeps a bounded, lock-guarded list of input/output pairs so repeated requests can skip
 * recomputation. Inputs are found by Equals in a linear search, so hits depend on how TInputData
 * defines Equals. A hit hands back a clone of the stored output and refreshes the entry's
 * timestamp, and a full list evicts its least recently accessed entries before an add.
 */
using Shared.Common.DomainModel;
using System;
using System.Collections.Generic;

namespace Shared.Common.ApplicationServices.Commons;

internal class RequestCache<TInputData, TOutputData>
        where TInputData : ICloneable<TInputData>
        where TOutputData : ICloneable<TOutputData>
{
    private readonly object _lockObj = new();
    private readonly uint _maxRequestTableSize;
    private readonly List<RequestCacheEntry<TInputData, TOutputData>> _requestCache;

    public RequestCache(uint maxRequestTableSize)
    {
        _maxRequestTableSize = maxRequestTableSize;

        // A zero capacity is rejected, so the list can always hold at least one entry.
        if (_maxRequestTableSize == 0)
            throw new ArgumentOutOfRangeException("maxRequestTableSize", maxRequestTableSize,
                "Cache size must be greater than zero!");

        _requestCache = new List<RequestCacheEntry<TInputData, TOutputData>>((int)maxRequestTableSize);
    }

    public bool TryGetCachedOutputData(TInputData inputData, out TOutputData outputData)
    {
        if (inputData == null)
            throw new ArgumentNullException("inputData");

        lock (_lockObj)
        {
            var entry = _requestCache.Find(x => x.InputData.Equals(inputData));

            if (entry != null)
            {
                outputData = entry.OutputData.Clone();
                entry.RefreshAccessTimeStamp();
                return true;
            }
        }

        outputData = default;
        return false;
    }

    public void CacheOutputData(TInputData inputData, TOutputData outputData)
    {
        // Default outputs are not cached. This check runs before the null check, so a null input
        // with a default output returns without throwing.
        if (Equals(outputData, default(TOutputData)))
            return;

        if (inputData == null)
            throw new ArgumentNullException("inputData");

        lock (_lockObj)
        {
            // Trims so the list ends at capacity after the add: with max 3 and 3 entries, 3 - 3 +
            // 1 = 1 entry is removed. Equal inputs are not deduplicated; a lookup returns the
            // first match.
            if (_requestCache.Count >= _maxRequestTableSize)
            {
                var count = _requestCache.Count - (int)_maxRequestTableSize + 1;
                RemoveOldestCacheEntry(count);
            }

            var requestCacheEntry = new RequestCacheEntry<TInputData, TOutputData>(inputData, outputData);
            _requestCache.Add(requestCacheEntry);
        }
    }

    private void RemoveOldestCacheEntry(int count)
    {
        _requestCache.Sort((x, y) => DateTime.Compare(x.LastAccess, y.LastAccess));
        _requestCache.RemoveRange(0, count);
    }
}
