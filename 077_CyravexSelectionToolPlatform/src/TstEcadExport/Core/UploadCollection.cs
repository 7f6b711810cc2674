// Written for this build: the running uploads of TstEcadExportService, passing on each upload's change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core;

/// <summary>
/// The uploads of export tasks. <see cref="Running"/>: one of them is in progress; <see cref="Progress"/>: the mean
/// progress of the held uploads. Removing an upload (or <see cref="Clear"/>) stops passing on its changes.
/// </summary>
public class UploadCollection : IUploadCollection
{
    /// <summary>
    /// Every read and write of this list takes _lock, so the uploads can be added, removed and read
    /// from different threads.
    /// </summary>
    private readonly List<IUpload> _uploads = new();
    private readonly object _lock = new();

    public event EventHandler<UploadChangedEventArgs> ItemChange;

    public bool Running
    {
        get
        {
            lock (_lock)
            {
                return _uploads.Any(upload => upload.State == UploadState.InProgress);
            }
        }
    }

    public double Progress
    {
        get
        {
            lock (_lock)
            {
                // Average throws on an empty sequence, so an empty collection reports 0; uploads
                // at 0.2 and 0.6 give 0.4.
                return _uploads.Count == 0 ? 0 : _uploads.Average(upload => upload.Progress);
            }
        }
    }

    public int Count
    {
        get
        {
            lock (_lock)
            {
                return _uploads.Count;
            }
        }
    }

    public bool IsReadOnly => false;

    public void Add(IUpload item)
    {
        ArgumentNullException.ThrowIfNull(item);
        lock (_lock)
        {
            _uploads.Add(item);
        }

        // Each Add pairs one list entry with one subscription, so an upload added twice is held
        // twice and its changes are passed on twice.
        item.Change += OnUploadChange;
    }

    public void Clear()
    {
        List<IUpload> removed;
        lock (_lock)
        {
            // The snapshot lets the handlers be detached after the lock is released.
            removed = _uploads.ToList();
            _uploads.Clear();
        }

        removed.ForEach(upload => upload.Change -= OnUploadChange);
    }

    public bool Contains(IUpload item)
    {
        lock (_lock)
        {
            return _uploads.Contains(item);
        }
    }

    public void CopyTo(IUpload[] array, int arrayIndex)
    {
        lock (_lock)
        {
            _uploads.CopyTo(array, arrayIndex);
        }
    }

    public bool Remove(IUpload item)
    {
        bool removed;
        lock (_lock)
        {
            removed = _uploads.Remove(item);
        }

        // The handler is detached only when an entry was actually removed, so each removed entry
        // drops exactly one subscription.
        if (removed)
        {
            item.Change -= OnUploadChange;
        }

        return removed;
    }

    public IEnumerator<IUpload> GetEnumerator()
    {
        lock (_lock)
        {
            // Enumerating a copy means the lock is not held while the caller iterates, and a later
            // Add or Remove does not invalidate the enumerator.
            return _uploads.ToList().GetEnumerator();
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// The upload's event args are passed on unchanged, with the collection as the sender.
    /// </summary>
    private void OnUploadChange(object sender, UploadChangedEventArgs e) => ItemChange?.Invoke(this, e);
}
