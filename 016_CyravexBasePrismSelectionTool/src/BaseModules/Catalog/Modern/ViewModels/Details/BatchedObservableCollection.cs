/*
 * Collects changes silently between BeginBatch and EndBatch, then sends listeners a single Reset
 * instead of one event per change.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

internal class BatchedObservableCollection<T> : ObservableCollection<T>, IBatchedObservableCollection<T>
{
    private bool _inBatch;

    /// <inheritdoc />
    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        if (!_inBatch)
        {
            base.OnCollectionChanged(e);
        }
    }

    public void BeginBatch() => _inBatch = true;

    public void EndBatch()
    {
        _inBatch = false;
        // Reset is raised even if nothing changed, and tells listeners to reread the whole list.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
