#pragma warning disable S1210, S2222

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// The C# script pool engine manager.
/// </summary>
public sealed class CSharpPool
{
    /// <summary>
    /// Each stacked dictionary is one idle entry's actions keyed by id, so a reused entry keeps the
    /// engines it already built.
    /// </summary>
    private readonly Stack<Dictionary<string, CSharpPoolActions>> _entries;
    /// <summary>
    /// Compiled script factories keyed by script location, shared by every entry of this pool.
    /// </summary>
    private readonly Dictionary<string, Func<Task<(object state, object globalObject)>>> _cache;
    private readonly int _maxCount;
    private static readonly int _defaultMaxCount = 2 * Environment.ProcessorCount;

    /// <summary>
    /// Gets the script compile options.
    /// </summary>
    public ScriptOptions Options { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CSharpPool"/> class with a specified options.
    /// Note that the default maximum size of the pool is twice the number of CPU processor cores.
    /// </summary>
    /// <param name="options">The script options.</param>
    private CSharpPool(ScriptOptions options = default)
    {
        Options = options ?? ScriptOptions.Default;
        _entries = new Stack<Dictionary<string, CSharpPoolActions>>();
        _cache = [];
        // A negative configured size falls back to twice the processor count; zero keeps nothing
        // on return, so every entry starts empty.
        _maxCount = options is null || options.MaxScriptRuntimePoolSize < 0 ? _defaultMaxCount : Math.Max(0, options.MaxScriptRuntimePoolSize);
    }

    /// <summary>
    /// Clears the C# script pool engine manager.
    /// </summary>
    public void Clear()
    {
        // The same lock guards both the idle stack and the cache, so clearing leaves them
        // consistent with each other.
        lock (_entries)
        {
            _entries.Clear();
            _cache.Clear();
        }
    }

    /// <summary>
    /// Creates a script pool entry to either pop the currently available entry if exists or otherwise create a new one.
    /// </summary>
    /// <returns>The created C# script pool entry.</returns>
    public CSharpPoolEntry CreateEntry()
    {
        lock (_entries)
        {
            // Only the pop needs the lock; a new empty entry is built outside it when the stack is
            // empty.
            if (_entries.Count > 0)
            {
                return new CSharpPoolEntry(pool: this, actions: _entries.Pop());
            }
        }

        return new CSharpPoolEntry(pool: this);
    }

    /// <summary>
    /// Creates a script pool entry asynchronously.
    /// </summary>
    /// <returns>The task with the created C# script pool entry.</returns>
    public Task<CSharpPoolEntry> CreateEntryAsync() => Task.FromResult(CreateEntry());

    internal Func<Task<(object state, object globalObject)>> GetCacheEntry(string key)
    {
        // Returns null on a miss; two callers missing together may both compile, and the later
        // store wins.
        lock (_entries)
        {
            if (_cache.TryGetValue(key, out var value))
            {
                return value;
            }
        }

        return null;
    }

    internal void SetCacheEntry(string key, Func<Task<(object state, object globalObject)>> value)
    {
        lock (_entries)
        {
            _cache[key] = value;
        }
    }

    internal void ReturnEntry(CSharpPoolEntry entry)
    {
        // Clearing happens before the push, outside the lock, while the entry is still owned by
        // the caller.
        if (Options.EnableScriptRuntimePoolEnginesClear)
        {
            entry.Actions.Clear();
        }

        lock (_entries)
        {
            // Entries beyond the limit are dropped rather than stacked, capping how many idle
            // action sets are kept.
            if (_entries.Count < _maxCount)
            {
                _entries.Push(item: entry.Actions);
            }
        }
    }

    /// <summary>
    /// Creates a new instance of the <see cref="CSharpPool"/> class with thread pool script cache entries.
    /// </summary>
    /// <param name="options">The script options.</param>
    /// <returns>A new instance of the <see cref="CSharpPool"/> class.</returns>
    public static CSharpPool Create(ScriptOptions options = default) => new CSharpPool(options);
}
