/*
 * Keeps the items in a list behind one lock and, after each change, copies them into a new array
 * that enumeration reads without the lock. Every change goes through Change, which throws while
 * Locked is set and then replaces the snapshot, so an enumerator started before an Add keeps the
 * old items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Collections.Concurrent;

/// <summary>
/// A thread safe list: every access takes the lock of the list; enumeration runs over the snapshot taken at the
/// last change (or the last <see cref="Synchronize"/>), so other threads may add while one enumerates.
/// </summary>
public class ConcurrentList<T> : IMutableList<T>
{
    private readonly object _sync = new();
    private readonly List<T> _items = new();
    /// <summary>
    /// Never changed in place, only replaced by a new array.
    /// </summary>
    private T[] _snapshot = [];

    /// <summary>
    /// While true, every change throws InvalidOperationException, Clear and Dispose included; reads
    /// still work.
    /// </summary>
    public bool Locked { get; set; }

    public int Count { get { lock (_sync) return _items.Count; } }

    public bool IsReadOnly => Locked;

    public T this[int index]
    {
        get { lock (_sync) return _items[index]; }
        set { Change(() => _items[index] = value); }
    }

    public void Synchronize()
    {
        lock (_sync) _snapshot = _items.ToArray();
    }

    public void Add(T item) => Change(() => _items.Add(item));

    public void Insert(int index, T item) => Change(() => _items.Insert(index, item));

    public bool Remove(T item)
    {
        // Set inside the lambda because Change returns nothing.
        var removed = false;
        Change(() => removed = _items.Remove(item));
        return removed;
    }

    public void RemoveAt(int index) => Change(() => _items.RemoveAt(index));

    public void Clear() => Change(() => _items.Clear());

    public bool Contains(T item) { lock (_sync) return _items.Contains(item); }

    public int IndexOf(T item) { lock (_sync) return _items.IndexOf(item); }

    public void CopyTo(T[] array, int arrayIndex) { lock (_sync) _items.CopyTo(array, arrayIndex); }

    /// <summary>
    /// Reads the field without the lock and keeps whichever array it got, even if a later change
    /// replaces it.
    /// </summary>
    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)_snapshot).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public void Dispose() => Change(() => _items.Clear());

    private void Change(Action change)
    {
        lock (_sync)
        {
            if (Locked) throw new InvalidOperationException("The list is locked.");
            change();
            _snapshot = _items.ToArray();
        }
    }
}
