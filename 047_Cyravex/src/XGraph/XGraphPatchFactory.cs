/*
 * Turns a change notification into an undoable patch on an IXGraph, pairing a forward action with
 * the action that reverses it. CreatePatch unpacks actionValue as a list: two items carry a node
 * or edge plus an optional ObjectChangedEventArgs, three items carry a graph element plus either a
 * NotifyCollectionChangedEventArgs or the old property pair. The PatchFactoryAction then picks
 * node, edge or property actions, and combinations it does not cover return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Undo;
using Cyravex.XGraph.Actions;

namespace Cyravex.XGraph
{
    public class XGraphPatchFactory : AbstractPatchFactory<IXGraph>
    {
        #region Method overrides

        public override AbstractPatch<IXGraph> CreatePatch(IXGraph patchValue)
        {
            return new Patch<IXGraph, object, IGraphElement>(patchValue);
        }

        public override AbstractPatch<IXGraph> CreatePatch<TLocation, TActionValue>(AbstractPatch<IXGraph> parent, TLocation location, PatchFactoryAction action,
                                                                                    TActionValue actionValue)
        {
            // For a reference type this rejects null; for a value type it rejects the default
            // value.
            if (object.Equals(default(TActionValue), actionValue))
            {
                throw new ArgumentNullException("actionValue");
            }

            // An object[] passes this check; only the first two items are read later.
            if (!(actionValue is IEnumerable<object>))
            {
                throw new GraphPatchFactoryException("invalid argument actionValue");
            }

            IXEdge edge = null;
            NotifyCollectionChangedEventArgs notifyCollectionChanged = null;
            ObjectChangedEventArgs objectChanged = null;

            var graphElement = default(IGraphElement);
            IXNode node = null;
            var oldProperty = new KeyValuePair<string, object>(null, null);
            var propertyName = string.Empty;

            // Materialised so the items can be counted and indexed.
            var args = ((IEnumerable<object>)actionValue).ToList();
            // Two items: the first must be an IXNode or an IXEdge, so exactly one of node and edge
            // ends up non-null; a second item that is not an ObjectChangedEventArgs leaves
            // objectChanged null.
            if (2 == args.Count)
            {
                graphElement = args[0] as IGraphElement;

                node = graphElement as IXNode;
                if (null == node)
                {
                    edge = graphElement as IXEdge;
                    if (null == edge)
                    {
                        throw new GraphPatchFactoryException("invalid argument actionValue. GraphElement is not IXEdge");
                    }
                }

                if (args[1] is ObjectChangedEventArgs)
                {
                    objectChanged = args[1] as ObjectChangedEventArgs;
                }
            }
            else if (3 == args.Count)
            {
                // Three items: node and edge stay null, so Add and Remove below fall through to
                // property patches.
                graphElement = args[0] as IGraphElement;
                if (null == graphElement)
                {
                    throw new GraphPatchFactoryException("invalid argument actionValue. GraphElement is not IGraphElement");
                }

                // A null here means the second item is read as the old property pair instead.
                notifyCollectionChanged = args[1] as NotifyCollectionChangedEventArgs;
                if (null != notifyCollectionChanged)
                {
                    // The property name comes from the first new item, which must be a
                    // KeyValuePair<string, object> with a non-empty key, or the call throws.
                    if (notifyCollectionChanged.NewItems[0] is KeyValuePair<string, object>)
                    {
                        var property = (KeyValuePair<string, object>)notifyCollectionChanged.NewItems[0];

                        propertyName = property.Key;
                    }

                    if (string.IsNullOrEmpty(propertyName))
                    {
                        throw new GraphPatchFactoryException("invalid argument actionValue. Empty item key");
                    }
                }
                else
                {
                    // The second item must be the old property pair; unboxing anything else throws
                    // InvalidCastException.
                    oldProperty = (KeyValuePair<string, object>)args[1];
                }
            }
            else
            {
                throw new GraphPatchFactoryException("invalid argument actionValue. Invalid number of objects");
            }

            switch (action)
            {
                case PatchFactoryAction.Add:

                    // Adding a node is undone by removing it at the same location.
                    if (null != node)
                    {
                        return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, location, node,
                                                                         new AddXNodeAction(),
                                                                         new RemoveXNodeAction());
                    }

                    if (null != edge)
                    {
                        return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, location, edge,
                                                                         new AddXEdgeAction(),
                                                                         new RemoveXEdgeAction());
                    }

                    // Property patches use oldProperty's key as location and its value for the set
                    // action.
                    return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, oldProperty.Key, graphElement,
                                                                     new SetXGraphElementPropertyAction(oldProperty.Value),
                                                                     new RemoveXGraphElementPropertyAction());
                // Remove mirrors Add with the forward and inverse actions swapped.
                case PatchFactoryAction.Remove:

                    if (null != node)
                    {
                        return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, location, node,
                                                                         new RemoveXNodeAction(),
                                                                         new AddXNodeAction());
                    }

                    if (null != edge)
                    {
                        return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, location, edge,
                                                                         new RemoveXEdgeAction(),
                                                                         new AddXEdgeAction());
                    }

                    // The undo sets the removed property back to the value taken from oldProperty.
                    return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, oldProperty.Key, graphElement,
                                                                     new RemoveXGraphElementPropertyAction(),
                                                                     new SetXGraphElementPropertyAction(oldProperty.Value));
                case PatchFactoryAction.Replace:
                    // Replace with a collection change: forward sets the new item's value, undo
                    // sets the old item's value, both under propertyName; OldItems[0] must also be
                    // a KeyValuePair<string, object>.
                    if (null != notifyCollectionChanged)
                    {
                        if (notifyCollectionChanged.NewItems[0] is KeyValuePair<string, object>)
                        {
                            var property = (KeyValuePair<string, object>)notifyCollectionChanged.NewItems[0];
                            var oldPropertyNotify = (KeyValuePair<string, object>)notifyCollectionChanged.OldItems[0];

                            return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, propertyName, graphElement,
                                                                             new SetXGraphElementPropertyAction(property.Value),
                                                                             new SetXGraphElementPropertyAction(oldPropertyNotify.Value));
                        }

                        if (graphElement is IXEdge &&
                            notifyCollectionChanged.NewItems[0] is KeyValuePair<string, object>)
                        {
                            edge = graphElement as IXEdge;
                            var property = (KeyValuePair<string, object>)notifyCollectionChanged.NewItems[0];
                            var oldPropertyNotify = (KeyValuePair<string, object>)notifyCollectionChanged.OldItems[0];

                            if ("Source" == property.Key || "Target" == property.Key)
                            {
                                var node1 = (IXNode)property.Value;
                                var node2 = (IXNode)oldPropertyNotify.Value;

                                return new Patch<IXGraph, object, IXEdge>(parent, parent.Value, propertyName, edge,
                                                                          new SetXEdgeXNodeAction(node1),
                                                                          new SetXEdgeXNodeAction(node2));
                            }
                        }
                    }
                    else if (null != objectChanged)
                    {
                        // Only property changes are patched; any other ObjectChangedAction returns
                        // null.
                        if (ObjectChangedAction.PropertyChanged != objectChanged.Action)
                        {
                            return null;
                        }

                        propertyName = objectChanged.PropertyChangedEventArgs.PropertyName;
                        // The new value is read by reflection from the changed object's current
                        // state, while the old value comes from the event. Example: Name changing
                        // from "a" to "b" gives a patch that sets "b" and undoes by setting "a".
                        var newValue = objectChanged.ChangedObject.GetType().GetProperty(propertyName).GetValue(objectChanged.ChangedObject, null);
                        var oldValue = objectChanged.OldValue;

                        return new Patch<IXGraph, object, IGraphElement>(parent, parent.Value, propertyName, graphElement,
                                                                         new SetXGraphElementPropertyAction(newValue),
                                                                         new SetXGraphElementPropertyAction(oldValue));
                    }

                    break;
            }

            // Callers must handle null: a Replace that matched no branch, and any action other
            // than Add, Remove or Replace, end here.
            return null;
        }

        #endregion

        #region Nested types

        #region PropertyNames

        /// <summary>
        /// Name constants; the edge names match the Source and Target keys compared as string
        /// literals in CreatePatch and in XGraphFactory.SetGraphElement.
        /// </summary>
        public struct PropertyNames
        {
            #region PropertyNames

            #region Edge

            public struct Edge
            {
                #region Constants

                public const string Source = "Source";
                public const string Target = "Target";

                #endregion
            }

            #endregion

            #endregion
        }

        #endregion

        #endregion
    }
}
