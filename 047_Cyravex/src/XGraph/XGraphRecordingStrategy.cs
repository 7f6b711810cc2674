/*
 * Records change notifications from graph objects as small object lists that a reader of
 * RecordedObjects can later replay. AddObject accepts only ObjectChangedEventArgs. Collection Add,
 * Remove and Replace changes, and property changes, each append one entry; every other action is
 * dropped. The layout of an entry depends on whether the sender is an IXGraph, so readers must
 * tell entries apart by their length and contents. AddObject, Clear and RecordedObjects all share
 * one entry list, which is created on first use.
 */
using Cyravex.Collections.ObjectModel;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Transaction;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using Cyravex.Collections.Specialized;

namespace Cyravex.XGraph
{
    public class XGraphRecordingStrategy : IRecordingStrategy<IEnumerable<object>>
    {
        /// <summary>
        /// RootHidden makes the debugger show the recorded entries directly in place of this field.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.RootHidden )]
        IList<IEnumerable<object>> _recordedObjects;

        #region IGraphRecordingStrategy Members

        public void AddObject( object obj, object args )
        {
            // A null here means the sender is some other object, such as a node whose edge list
            // changed. This test decides each entry's layout below.
            IXGraph graph     = obj as IXGraph;
            var     eventArgs = args as ObjectChangedEventArgs;
            if( eventArgs == null )
            {
                return;
            }

            //if the nodecollection or edgecollection changed
            switch( eventArgs.Action )
            {
                case ObjectChangedAction.CollectionChanged:
                    {
                        NotifyCollectionChangedEventArgs changedEventArgs = eventArgs.NotifyCollectionChangedEventArgs;
                        // The extracted pair carries the collection action in Key and the changed
                        // data in Value.
                        var notifyCollectionChangedEventData              = NotifyCollectionChangedEventArgsExtensions.GetEventData(changedEventArgs);
                        switch( notifyCollectionChangedEventData.Key )
                        {
                            case NotifyCollectionChangedAction.Add:
                            case NotifyCollectionChangedAction.Remove:
                                {
                                    IList<IEnumerable<object>> recordedObjects = GetRecordedObjects();
                                    List<object> data;
                                    // A non-graph sender is kept as the first item. For example, a
                                    // node adding an edge records [node, data, Add], while a graph
                                    // adding a node records only [data, Add].
                                    if( graph == null )
                                    {
                                        data = new List<object>
                                        {
                                            obj,
                                            notifyCollectionChangedEventData.Value,
                                            notifyCollectionChangedEventData.Key
                                        };
                                    }
                                    else
                                    {
                                        data = new List<object>
                                        {
                                            notifyCollectionChangedEventData.Value,
                                            notifyCollectionChangedEventData.Key
                                        };
                                    }

                                    recordedObjects.Add( data );
                                    break;
                                }
                            case NotifyCollectionChangedAction.Replace:
                                {
                                    // Replace entries take another layout. A graph records [graph,
                                    // Replace] with no data, while any other sender also keeps the
                                    // raw collection event args in the middle.
                                    if( graph != null )
                                    {
                                        GetRecordedObjects().Add( new List<object>
                                        {
                                            obj,
                                            notifyCollectionChangedEventData.Key
                                        } );
                                    }
                                    else
                                    {
                                        GetRecordedObjects().Add( new List<object>
                                        {
                                            obj,
                                            changedEventArgs,
                                            notifyCollectionChangedEventData.Key
                                        } );
                                    }
                                    break;
                                }
                            // Move, Reset and any other collection action record nothing.
                            default:
                                {
                                    return;
                                }
                        }
                        break;
                    }
                case ObjectChangedAction.PropertyChanged:
                    {
                        // A property change stores the sender and its full event args. This is a
                        // two-element entry like the graph Add/Remove case, but with different
                        // contents.
                        GetRecordedObjects().Add(new List<object>
                        {
                            obj,
                            eventArgs
                        });
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        public void Clear()
        {
            GetRecordedObjects().Clear();
        }

        public IEnumerable<IEnumerable<object>> RecordedObjects => GetRecordedObjects();

        IList<IEnumerable<object>> GetRecordedObjects()
        {
            // Creating the list lazily lets Clear and RecordedObjects work before anything has
            // been recorded.
            return _recordedObjects ?? (_recordedObjects = new List<IEnumerable<object>>());
        }

        #endregion
    }
}
