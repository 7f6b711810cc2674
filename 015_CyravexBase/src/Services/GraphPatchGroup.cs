/*
 * Turns a graph and the changes recorded against it into a chain of undo patches. A root patch
 * snapshots the graph. Each recorded change set then becomes a patch whose parent is the patch
 * built before it, with a forward action and an inverse action chosen from the set's shape and the
 * collection action it carries. A change set is a list of two or three objects: a graph element
 * followed either by a collection action or object change arguments, or by collection change
 * arguments or a key/value pair and then a collection action; any other shape raises an exception.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Undo;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using EC = Cyravex.ComponentModel;

namespace Cyravex.Base.Services;

public class GraphPatchGroup : PatchGroup<IGraph>
{
    /// <summary>
    /// Fills this PatchGroup with a snapshot of the specified value.
    /// </summary>
    /// <param name="value">The instance of type T to be patched.</param>
    public void AddFromPatchValue(IGraph value)
    {
        // Clearing first makes the snapshot the first and only patch, which the recorded-object
        // overload then uses as the root parent.
        _patches.Clear();

        var patch = CreatePatch(value) ?? throw new PatchGroupException("patch could not be created");
        _patches.Add(patch);
    }

    /// <summary>
    /// Fills this PatchGroup with a snapshot of the specified value.
    /// </summary>
    /// <param name="recordedObjects">The IEnumerable of type IEnumerable.</param>
    public void AddFromRecordedObjects(IEnumerable<IEnumerable<object>> recordedObjects)
    {
        ArgumentNullException.ThrowIfNull(recordedObjects);

        var recordedObjectList = recordedObjects.ToList();
        // No recorded changes leaves the group untouched, without creating a root snapshot.
        if (!recordedObjectList.Any())
        {
            return;
        }

        var parentPatch = _patches.FirstOrDefault();
        if (parentPatch == null)
        {
            // Without an earlier snapshot, the first entry of the first change set must be the
            // graph itself and becomes the root; an empty first set throws from the index.
            var changeSet = recordedObjectList.First().ToList();
            if (changeSet[0] is not IGraph)
            {
                var myType = typeof(IGraph);
                throw new PatchGroupException("recorded object is not of type " + myType.FullName);
            }

            AddFromPatchValue((IGraph)changeSet[0]);
            parentPatch = _patches.FirstOrDefault();
        }

        AddFromRecordedObjects(parentPatch!, recordedObjectList);
    }

    private void AddFromRecordedObjects(AbstractPatch<IGraph> parent, IEnumerable<IEnumerable<object>> recordedObjects)
    {
        // Each iteration reassigns parent, so every new patch hangs off the one created before it
        // and the patches form a single chain in recording order.
        foreach (var enumerable in recordedObjects)
        {
            var action = NotifyCollectionChangedAction.Add;
            var actionFound = false;
            var changeSet = enumerable.ToList();

            // Two-entry sets carry either an explicit collection action or object change
            // arguments, which have no action and are handled below as a property replacement;
            // three-entry sets must end with a collection action.
            if (changeSet.Count == 2)
            {
                var changeObject = changeSet[1];
                if (changeObject is NotifyCollectionChangedAction)
                {
                    action = (NotifyCollectionChangedAction)changeObject;
                    actionFound = true;
                }
                else if (changeObject is EC.ObjectChangedEventArgs)
                {
                    actionFound = false;
                }
                else
                {
                    throw new PatchGroupException("invalid recorded object");
                }
            }
            else if (changeSet.Count == 3)
            {
                var changeAction = changeSet[2];
                if (changeAction is not NotifyCollectionChangedAction)
                {
                    throw new PatchGroupException("invalid recorded object");
                }

                action = (NotifyCollectionChangedAction)changeAction;
                actionFound = true;
            }
            else
            {
                throw new PatchGroupException("invalid recorded object");
            }

            // Only Add, Remove and Replace produce a new patch; other collection actions leave
            // parent as it was.
            if (actionFound)
            {
                switch (action)
                {
                    case NotifyCollectionChangedAction.Add:
                        parent = CreatePatch(parent, PatchFactoryAction.Add, changeSet);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        parent = CreatePatch(parent, PatchFactoryAction.Remove, changeSet);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        parent = CreatePatch(parent, PatchFactoryAction.Replace, changeSet);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                parent = CreatePatch(parent, PatchFactoryAction.Replace, changeSet);
            }

            _patches.Add(parent);
        }
    }

    private AbstractPatch<IGraph> CreatePatch(IGraph patchValue)
    {
        return new Patch<IGraph, dynamic, IGraphElement>(patchValue);
    }

    /// <summary>
    /// Builds one patch from a validated change set. A two-entry set must start with a node or an
    /// edge, which selects the add or remove element actions. A three-entry set may start with any
    /// graph element and supplies a property name and value through its second entry, which selects
    /// property actions.
    /// </summary>
    private static AbstractPatch<IGraph> CreatePatch(AbstractPatch<IGraph> parent, PatchFactoryAction action, List<object> changeSet)
    {
        IEdge? edge = null;
        NotifyCollectionChangedEventArgs? notifyCollectionChangedEventArgs = null;
        EC.ObjectChangedEventArgs? objectChangedEventArgs = null;

        IGraphElement patchValue;
        INode? node = null;
        // The key/value pair stays empty unless a 3-entry set carries one, directly or as the
        // first changed item of collection event args.
        var keyValuePair = new KeyValuePair<string, dynamic>(null!, null!);
        var propertyName = string.Empty;
        if (changeSet.Count == 2)
        {
            // If the first entry is not a graph element, the as cast gives null, so node and edge
            // both stay null and the set is rejected.
            patchValue = (changeSet[0] as IGraphElement)!;
            node = patchValue as INode;
            if (node == null)
            {
                edge = patchValue as IEdge;
                if (edge == null)
                {
                    throw new ArgumentException("invalid item in changeSet");
                }
            }

            if (changeSet[1] is EC.ObjectChangedEventArgs change)
            {
                objectChangedEventArgs = change;
            }
        }
        else if (changeSet.Count == 3)
        {
            patchValue = (changeSet[0] as IGraphElement)!;
            if (patchValue == null)
            {
                throw new ArgumentException("invalid item in changeSet");
            }

            notifyCollectionChangedEventArgs = changeSet[1] as NotifyCollectionChangedEventArgs;
            if (notifyCollectionChangedEventArgs != null)
            {
                // NewItems carries additions and replacements, while a removal has only OldItems,
                // which then supplies the removed key and value.
                var changedItems = notifyCollectionChangedEventArgs.NewItems ?? notifyCollectionChangedEventArgs.OldItems;
                if (changedItems?[0] is KeyValuePair<string, object>)
                {
                    var newItem = (KeyValuePair<string, object>)changedItems[0];
                    propertyName = newItem.Key;
                    keyValuePair = newItem;
                }

                // When collection event args are present, the first new (or, for a removal, old)
                // item must be a key/value pair with a non-empty key, which gives the property name.
                if (string.IsNullOrEmpty(propertyName))
                {
                    throw new ArgumentException("invalid item in changeSet");
                }
            }
            else
            {
                // Without collection arguments the second entry is cast directly, so it must be a
                // key/value pair with a string key or the cast throws.
                keyValuePair = (KeyValuePair<string, dynamic>)changeSet[1];
            }
        }
        else
        {
            throw new ArgumentException("invalid item in changeSet");
        }

        // Each case pairs a forward action with its inverse. Example: Add with the pair Color/Red
        // on an element sets Color to Red going forward and removes Color as the inverse; Remove
        // swaps the two actions.
        switch (action)
        {
            case PatchFactoryAction.Add:
                if (node != null)
                {
                    return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, null!, node, new AddNodeAction(), new RemoveNodeAction());
                }

                if (edge != null)
                {
                    return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, null!, edge, new AddEdgeAction(), new RemoveEdgeAction());
                }

                return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, keyValuePair.Key, patchValue, new SetGraphElementPropertyAction(keyValuePair.Value), new RemoveGraphElementPropertyAction());
            case PatchFactoryAction.Remove:
                if (node != null)
                {
                    return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, null!, node, new RemoveNodeAction(), new AddNodeAction());
                }

                if (edge != null)
                {
                    return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, null!, edge, new RemoveEdgeAction(), new AddEdgeAction());
                }

                return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, keyValuePair.Key, patchValue, new RemoveGraphElementPropertyAction(), new SetGraphElementPropertyAction(keyValuePair.Value));
            case PatchFactoryAction.Replace:
                if (notifyCollectionChangedEventArgs != null)
                {
                    // Handles property replacement on any element except an edge's Source or
                    // Target. Example: new Weight/5 with old Weight/3 gives a patch that sets 5
                    // going forward and 3 as the inverse.
                    if (notifyCollectionChangedEventArgs.NewItems[0] is KeyValuePair<string, object> && !(patchValue is IEdge && ("Source" == propertyName || "Target" == propertyName)))
                    {
                        var newItem = (KeyValuePair<string, object>)notifyCollectionChangedEventArgs.NewItems[0];
                        var oldItem = (KeyValuePair<string, object>)notifyCollectionChangedEventArgs.OldItems[0];

                        return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, propertyName, patchValue, new SetGraphElementPropertyAction(newItem.Value), new SetGraphElementPropertyAction(oldItem.Value));
                    }

                    if (patchValue is IEdge && notifyCollectionChangedEventArgs.NewItems[0] is KeyValuePair<string, object>)
                    {
                        edge = patchValue as IEdge;
                        var newItem = (KeyValuePair<string, object>)notifyCollectionChangedEventArgs.NewItems[0];
                        var oldItem = (KeyValuePair<string, object>)notifyCollectionChangedEventArgs.OldItems[0];
                        // Replacing an edge end stores the new node and the old node, so both
                        // values must be INode or the casts throw.
                        if ("Source" == newItem.Key || "Target" == newItem.Key)
                        {
                            var nodeValue = (INode)newItem.Value;
                            var oldNodeValue = (INode)oldItem.Value;

                            return new Patch<IGraph, dynamic, IEdge>(parent, parent.Value, propertyName, edge!, new SetEdgeNodeAction(nodeValue), new SetEdgeNodeAction(oldNodeValue));
                        }
                    }
                }
                else if (objectChangedEventArgs != null)
                {
                    // Only PropertyChanged notifications can produce a patch. Other actions yield
                    // the current parent.
                    if (EC.ObjectChangedAction.PropertyChanged != objectChangedEventArgs.Action)
                    {
                        return parent;
                    }

                    // The forward value is read back by reflection from the changed object's
                    // property of that name, so it must be a public instance property; the inverse
                    // restores the old value carried in the event arguments.
                    propertyName = objectChangedEventArgs.PropertyChangedEventArgs.PropertyName;
                    var type = objectChangedEventArgs.ChangedObject;
                    var currentValue = type.GetType().GetProperty(propertyName!).GetValue(type, null);
                    var oldValue = objectChangedEventArgs.OldValue;
                    return new Patch<IGraph, dynamic, IGraphElement>(parent, parent.Value, propertyName, patchValue, new SetGraphElementPropertyAction(currentValue), new SetGraphElementPropertyAction(oldValue));
                }

                break;
        }

        return null!;
    }

    public Base.ValueObjects.PatchGroups.PatchGroupState State { get; } = new Base.ValueObjects.PatchGroups.PatchGroupState();
}
