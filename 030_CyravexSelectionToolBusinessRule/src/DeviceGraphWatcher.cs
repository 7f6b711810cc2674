/*
 * Subscribes to a solution graph's object-changed events and holds a check for whether a
 * collection change added or removed any Identifiable items.
 */
using System.Collections;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;

namespace Cyravex.SelectionTool.Business.Rules;

internal class DeviceGraphWatcher
{
    public DeviceGraphWatcher(ISolutionGraph graph)
    {
        graph.ObjectChanged += OnChange;
    }

    private static void OnChange(object? sender, ObjectChangedEventArgs e)
    {
    }

    private static bool ModifiedStructure(ObjectChangedEventArgs e)
    {
        if (e.Action == ObjectChangedAction.CollectionChanged)
        {
            if (ModifiedList(e.NotifyCollectionChangedEventArgs.NewItems)) return true;
            if (ModifiedList(e.NotifyCollectionChangedEventArgs.OldItems)) return true;
        }

        return false;
    }

    /// <summary>
    /// A null item list counts as no change, and items of other types are ignored.
    /// </summary>
    private static bool ModifiedList(IEnumerable? changedItems) => changedItems?.OfType<Identifiable>().Any() ?? false;
}
