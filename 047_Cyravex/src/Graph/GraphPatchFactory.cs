/*
 * Turns recorded graph changes into undoable patches. CreatePatch takes a list of two or three
 * objects describing a change to a node, an edge or a property of a graph element, checks its
 * shape, and builds a Patch whose forward and inverse actions are a matching pair, such as adding
 * a node with removing it as the inverse. Two-item lists hold an element and then an
 * ObjectChangedEventArgs or other data. Three-item lists hold an element, then collection change
 * arguments or a key/value pair, then an item that is not read. These match the shapes
 * GraphRecordingStrategy records. Combinations with no matching patch return null.
 */
namespace Cyravex.Graph
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;

    using ComponentModel;
    using Undo;

    public class GraphPatchFactory: AbstractPatchFactory<IGraph>
    {
        /// <summary>
        /// Wraps the graph itself as the patch value; the other overload reads it back through
        /// parent.Value.
        /// </summary>
        public override AbstractPatch<IGraph> CreatePatch(IGraph patchValue)
        {
            return new Patch<IGraph, object, IGraphElement>(patchValue);
        }

        public override AbstractPatch<IGraph> CreatePatch<TLocation, TActionValue>(
            AbstractPatch<IGraph> parent,
            TLocation location,
            PatchFactoryAction action,
            TActionValue actionValue)
        {
            // For a reference type the default is null, so this rejects a null list.
            if (Equals(default(TActionValue), actionValue))
            {
                throw new ArgumentNullException(nameof(actionValue));
            }

            // Only sequences of reference-type items pass, because IEnumerable<T> covariance does
            // not apply to value types; an IEnumerable<int> is rejected here.
            if (!(actionValue is IEnumerable<object>))
            {
                throw new GraphPatchFactoryException("invalid argument actionValue");
            }

            IEdge edge = null;
            NotifyCollectionChangedEventArgs eventArgs = null;
            ObjectChangedEventArgs objectChangedArgs = null;
            IGraphElement graphElement = null;
            INode node = null;
            // Starts as a pair with null key and value. It stays so on the two-item path, where
            // Add and Remove always end in a node or edge branch, so the property branches never
            // use this default.
            KeyValuePair<string, object> item = new KeyValuePair<string, object>(null, null);
            string propertyName = string.Empty;
            List<object> actionValues = ((IEnumerable<object>)actionValue).ToList();
            
            // Two items: the element must be a node or an edge, so exactly one of node and edge is
            // set when this branch ends. Add and Remove never read the second item.
            if (2 == actionValues.Count)
            {
                graphElement = actionValues[0] as IGraphElement;
                node = graphElement as INode;

                if (null == node)
                {
                    edge = graphElement as IEdge;
                    
                    if (null == edge)
                    {
                        throw new GraphPatchFactoryException("invalid argument actionValue");
                    }
                }
                
                // Any other second item leaves objectChangedArgs null, and Replace then yields no
                // patch.
                if (actionValues[1] is ObjectChangedEventArgs)
                {
                    objectChangedArgs = (ObjectChangedEventArgs) actionValues[1];
                }
            }
            else if (3 == actionValues.Count)
            {
                // Three items: any graph element is accepted. node and edge stay null on this
                // path, so Add and Remove build property patches even when the element is a node.
                graphElement = actionValues[0] as IGraphElement;

                if (null == graphElement)
                {
                    throw new GraphPatchFactoryException("invalid argument actionValue");
                }

                eventArgs = actionValues[1] as NotifyCollectionChangedEventArgs;

                if (null != eventArgs)
                {
                    // The first new item, or for a removal the first old item, must exist,
                    // otherwise indexing throws before the key check.
                    var changedItems = eventArgs.NewItems ?? eventArgs.OldItems;
                    // A first item that is not a string-keyed pair leaves propertyName empty, so
                    // the check below throws. Example: NewItems[0] = ("Color", "red") gives
                    // propertyName "Color".
                    if (changedItems[0] is KeyValuePair<string, object>)
                    {
                        KeyValuePair<string, object> kvp = (KeyValuePair<string, object>) changedItems[0];

                        propertyName = kvp.Key;
                        item = kvp;
                    }

                    if (string.IsNullOrEmpty(propertyName))
                    {
                        throw new GraphPatchFactoryException("invalid argument actionValue. Empty item key");
                    }
                }
                else
                {
                    // Without collection arguments the second item must be a KeyValuePair<string,
                    // object>, or the unboxing cast throws. Its key becomes the location for Add
                    // and Remove.
                    item = (KeyValuePair<string, object>) actionValues[1];
                }
            }
            else
            {
                throw new GraphPatchFactoryException("invalid argument actionValue. Invalid number of objects");
            }
            
            switch (action)
            {
                case PatchFactoryAction.Add:

                    if (null != node)
                    {
                        return new Patch<IGraph, object, IGraphElement>(
                            parent,
                            parent.Value,
                            location,
                            node,
                            new AddNodeAction(),
                            new RemoveNodeAction());
                    }
                    else if (null != edge)
                    {
                        return new Patch<IGraph, object, IGraphElement>(
                            parent,
                            parent.Value,
                            location,
                            edge,
                            new AddEdgeAction(),
                            new RemoveEdgeAction());
                    }

                    // Property add: the location is the property key, not the caller's location;
                    // undo removes the property again.
                    return new Patch<IGraph, object, IGraphElement>(
                        parent,
                        parent.Value,
                        item.Key,
                        graphElement,
                        new SetGraphElementPropertyAction(item.Value),
                        new RemoveGraphElementPropertyAction());

                case PatchFactoryAction.Remove:

                    if (null != node)
                    {
                        return new Patch<IGraph, object, IGraphElement>(
                            parent,
                            parent.Value,
                            location,
                            node,
                            new RemoveNodeAction(),
                            new AddNodeAction());
                    }
                    else if (null != edge)
                    {
                        return new Patch<IGraph, object, IGraphElement>(
                            parent,
                            parent.Value,
                            location,
                            edge,
                            new RemoveEdgeAction(),
                            new AddEdgeAction());
                    }

                    // Undo sets item.Value back, so the removed value must travel in item.
                    return new Patch<IGraph, object, IGraphElement>(
                        parent,
                        parent.Value,
                        item.Key,
                        graphElement,
                        new RemoveGraphElementPropertyAction(),
                        new SetGraphElementPropertyAction(item.Value));

                // Replace has two sources: collection arguments from three-item lists and
                // ObjectChangedEventArgs from two-item lists. If neither branch returns, the
                // switch breaks and the method returns null.
                case PatchFactoryAction.Replace:

                    if (null != eventArgs)
                    {
                        // Plain property change: the new value comes from NewItems[0] and the old
                        // from OldItems[0], so a Replace must supply both. Edge Source and Target
                        // are excluded because they hold nodes.
                        if (eventArgs.NewItems[0] is KeyValuePair<string, object>
                            && !(graphElement is IEdge
                                 && (PropertyNames.Edge.Source == propertyName || PropertyNames.Edge.Target == propertyName)))
                        {
                            KeyValuePair<string, object> valueItem = (KeyValuePair<string, object>) eventArgs.NewItems[0];
                            KeyValuePair<string, object> valueOldItem = (KeyValuePair<string, object>) eventArgs.OldItems[0];

                            return new Patch<IGraph, object, IGraphElement>(
                                parent,
                                parent.Value,
                                propertyName,
                                graphElement,
                                new SetGraphElementPropertyAction(valueItem.Value),
                                new SetGraphElementPropertyAction(valueOldItem.Value));
                        }
                        else if (graphElement is IEdge && eventArgs.NewItems[0] is KeyValuePair<string, object>)
                        {
                            // Edge endpoint change: both values are cast to INode. Example: Source
                            // changing from node A to node B gives a patch that sets B, and its
                            // inverse sets A.
                            edge = graphElement as IEdge;

                            KeyValuePair<string, object> valueItem = (KeyValuePair<string, object>)eventArgs.NewItems[0];
                            KeyValuePair<string, object> valueOldItem = (KeyValuePair<string, object>)eventArgs.OldItems[0];

                            if (PropertyNames.Edge.Source == valueItem.Key || PropertyNames.Edge.Target == valueItem.Key)
                            {
                                INode newNode = (INode)valueItem.Value;
                                INode oldNode = (INode)valueOldItem.Value;

                                return new Patch<IGraph, object, IEdge>(
                                    parent,
                                    parent.Value,
                                    propertyName,
                                    edge,
                                    new SetEdgeNodeAction(newNode),
                                    new SetEdgeNodeAction(oldNode));
                            }
                        }
                    }
                    else if (null != objectChangedArgs)
                    {
                        // Only property changes become Replace patches; other object change kinds
                        // yield null.
                        if (ObjectChangedAction.PropertyChanged != objectChangedArgs.Action)
                        {
                            return null;
                        }

                        propertyName = objectChangedArgs.PropertyChangedEventArgs.PropertyName;

                        // The new value is read by reflection from the object's current state, so
                        // the name must match a public instance property of its runtime type; the
                        // old value comes from the event arguments.
                        object newNodeValue = objectChangedArgs.ChangedObject.GetType().GetProperty(propertyName).GetValue(objectChangedArgs.ChangedObject, null);
                        object oldNodeValue = objectChangedArgs.OldValue;

                        return new Patch<IGraph, object, IGraphElement>(
                             parent,
                             parent.Value,
                             propertyName,
                             graphElement,
                             new SetGraphElementPropertyAction(newNodeValue),
                             new SetGraphElementPropertyAction(oldNodeValue));
                    }
                    
                    break;
            }

            return null;
        }

        /// <summary>
        /// Names that route edge endpoint changes to SetEdgeNodeAction in the Replace case.
        /// </summary>
        public struct PropertyNames
        {
            public struct Edge
            {
                public const string Source = "Source";
                public const string Target = "Target";
            }
        }
    }
}
