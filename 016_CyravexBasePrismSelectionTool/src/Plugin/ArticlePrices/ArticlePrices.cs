/*
 * Looks up article prices in batches. PluginPriceService adds each article number to the current
 * request queue and waits for its result. When the queue refuses an id because it is full or its
 * download has begun, a new BatchingPriceRequestQueue takes its place. A batching queue collects
 * up to ten ids and fetches them with a single GetCommercialDataAsync call, either when the tenth
 * id arrives or 100 ms after the last add. All waiters are then released at once to look up their
 * id. PriceRequestQueue fetches each id on its own instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.ArticlePrices; 

internal class BatchingPriceRequestQueue : IPriceRequestQueue
{
    private readonly ICommercialService _commercialService;
    private Dictionary<string, CommercialData> _data;
    private const int QueueSize = 10;
    private bool _downloadRunning;
    /// <summary>
    /// Set once when the download ends and never reset, so one queue instance serves exactly one
    /// batch.
    /// </summary>
    private readonly ManualResetEventSlim _waitHandle = new();
    private Timer _timer;
    private List<string> Queue { get; } = [];

    public BatchingPriceRequestQueue(ICommercialService commercialService) 
    { 
        _commercialService = commercialService;
    }
    
    private Timer ConstructTimer()
    {
        // One-shot timer, due in 100 ms with no period. TryAdd replaces it on every add, so the
        // download starts 100 ms after the last id. Example: adds at 0, 50 and 120 ms → download
        // at about 220 ms.
        return new Timer(OnTick, null, 100, Timeout.Infinite);
    }

    private async Task Download()
    {
        // The timer and the size-triggered task can both call Download; the flag checked under the
        // lock lets only the first one run. Once the flag is set, TryAdd rejects new ids, so Queue
        // no longer changes while the service reads it.
        lock (Queue)
        {
            if (_downloadRunning)
            {
                return;
            }

            _downloadRunning = true;
        }

        try
        {
            var commercialData = await _commercialService.GetCommercialDataAsync(Queue);
            // Entries without an Mlfb are dropped; results are keyed by Mlfb for GetResultAsync.
            _data = commercialData.Where(d => d.Mlfb != null).ToDictionary(d => d.Mlfb, d => d);
        }
        finally
        {
            // Runs on failure too, leaving an empty dictionary and releasing the waiters, so they
            // get null instead of blocking; the exception still propagates to the caller.
            _data ??= new Dictionary<string, CommercialData>();
            _waitHandle.Set();
        }
    }

    public async Task<CommercialData> GetResultAsync(string id)
    {
        // A long-running task blocks its own thread until the batch finishes; ids missing from the
        // results return null.
        return await Task.Factory.StartNew(() =>
        {
            _waitHandle.WaitHandle.WaitOne();
            return _data.TryGetValue(id, out var result) ? result : null;
        }, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// The timer callback cannot await, so errors are caught and logged here; the timer is disposed
    /// only after the download.
    /// </summary>
    private async void OnTick(object state)
    {
        try
        {
            await Download();
            _timer?.Dispose();
            _timer = null;
        }
        catch (Exception e)
        {
            GLog.Error(e);
        }
    }

    /// <summary>
    /// False means the caller must use a new queue: the download has begun, or the queue already
    /// holds ten ids. A duplicate id returns true and shares the existing slot.
    /// </summary>
    public bool TryAdd(string id)
    {
        lock (Queue)
        {
            if (_downloadRunning)
            {
                return false;
            }

            if (Queue.Contains(id))
            {
                return true;
            }

            if (Queue.Count >= QueueSize)
            {
                return false;
            }

            _timer?.Dispose();
            _timer = ConstructTimer();

            Queue.Add(id);

            // The tenth id starts the download at once without waiting for the timer; an eleventh
            // call is then refused.
            if (Queue.Count >= QueueSize)
            {
                _ = Task.Run(async () =>
                {
                    await Download();
                });
            }

            return true;
        }
    }
}

public class PluginPriceService : IPriceService
{
    private readonly ICommercialService _commercialService;
    private IPriceRequestQueue _priceRequestQueue;
    private readonly object _syncRoot = new();

    public PluginPriceService(ICommercialService commercialService, IPriceRequestQueue priceRequestQueue)
    {
        _commercialService = commercialService;
        _priceRequestQueue = priceRequestQueue;
    }
    
    private bool IsConnectedToPriceSource()
    {
        if(_commercialService.IsSignedInToMall())
        {
            return true;
        }
        GLog.Warning("Could not connect to price source", this);
        return false;
    }

    /// <summary>
    /// Requires both sign-in and membership, whereas GetPriceInformation checks only sign-in.
    /// </summary>
    public bool CanReadPrices() => _commercialService.IsSignedInToMall() && _commercialService.IsMember();

    public async Task<PriceInformation> GetPriceInformation(string mlfb)
    {
        // Blank ids and a missing sign-in return a result with null data and a false flag, without
        // queueing anything.
        if (string.IsNullOrWhiteSpace(mlfb))
        {
            return new PriceInformation(null,false);
        }

        if (!IsConnectedToPriceSource())
        {
            return new PriceInformation(null,false);
        }

        IPriceRequestQueue requestQueue;
        
        // Swaps the queue under the lock so that concurrent callers never create two replacements.
        // A fresh queue is empty and idle, so its TryAdd succeeds. If the injected queue is a
        // PriceRequestQueue, TryAdd always succeeds and it is never replaced.
        lock(_syncRoot)
        {
            requestQueue = _priceRequestQueue;
            if (!requestQueue.TryAdd(mlfb))
            {
                requestQueue = new BatchingPriceRequestQueue(_commercialService);
                requestQueue.TryAdd(mlfb);
                _priceRequestQueue = requestQueue;
            }    
        }
        
        // The wait happens outside the lock, so other callers can keep adding to the same batch.
        return new PriceInformation(await requestQueue.GetResultAsync(mlfb), true);
    }

    public async Task<IEnumerable<PriceInformation>> GetPriceInformation(IEnumerable<string> mlfbs)
    {
        // Starts all lookups together so their ids share batches. Example: 25 ids with batching →
        // queues of 10, 10 and 5. WhenAll keeps the input order.
        var data = await Task.WhenAll(mlfbs.Select(GetPriceInformation));
        return data;
    }
}

/// <summary>
/// Queue that never refuses an id and fetches data separately for each GetResultAsync call.
/// </summary>
internal class PriceRequestQueue : IPriceRequestQueue
{
    private readonly ICommercialService _commercialService;

    public PriceRequestQueue(ICommercialService commercialService)
    {
        _commercialService = commercialService;
    }
    
    public async Task<CommercialData> GetResultAsync(string id)
    {
        // Passes id.Yield() to the service and returns the first entry, or null if none comes
        // back.
        var data = await _commercialService.GetCommercialDataAsync(id.Yield());
        return data.FirstOrDefault();
    }

    public bool TryAdd(string id)
    {
        return true;
    }
}
