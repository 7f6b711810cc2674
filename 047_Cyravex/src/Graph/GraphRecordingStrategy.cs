/*
 * Collects graph change notifications as small object lists for later replay. AddObject turns each
 * ObjectChangedEventArgs into a list whose length and item types encode the kind of change, and
 * appends it to one shared list. RecordedObjects exposes that list until Clear empties it.
 */
namespace Cyravex.Graph
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;

    using Collections.Specialized;
    using ComponentModel;
    using Transaction;

    public class GraphRecordingStrategy : IRecordingStrategy<IEnumerable<object>>
    {
        /// <summary>
        /// Returned as it is by RecordedObjects; records keep their arrival order.
        /// </summary>
        readonly IList<IEnumerable<object>> _recordedObjects = new List<IEnumerable<object>>();

        public void AddObject(object obj, object args)
        {
            ObjectChangedEventArgs ocArgs = args as ObjectChangedEventArgs;

            // Arguments of any other type are ignored.
            if (null == ocArgs)
            {
                return;
            }

            switch (ocArgs.Action)
            {
                case ObjectChangedAction.PropertyChanged:
                    // Property change: two items, the element and then the full arguments.
                    _recordedObjects.Add(new List<object> { obj, ocArgs });

                    break;
                case ObjectChangedAction.CollectionChanged:
                case ObjectChangedAction.CollectionItemChanged:
                    // The pair from GetEventData supplies the collection action as Key and the
                    // changed value as Value.
                    NotifyCollectionChangedAction cAction = ocArgs.NotifyCollectionChangedEventArgs.GetEventData().Key;
                    // Move and Reset actions are not recorded.
                    switch (cAction)
                    {
                        case NotifyCollectionChangedAction.Add:
                        case NotifyCollectionChangedAction.Remove:

                            // recording graph elements...
                            if (obj is IGraph)
                            {
                                // Element added to or removed from the graph itself: two items,
                                // the element and then the action.
                                _recordedObjects.Add(new List<object> { ocArgs.NotifyCollectionChangedEventArgs.GetEventData().Value, cAction });
                            }
                            else
                            {
                                // Change inside another object: three items, the object, the
                                // changed value and the action.
                                _recordedObjects.Add(new List<object> { obj, ocArgs.NotifyCollectionChangedEventArgs.GetEventData().Value, cAction });
                            }

                            break;

                        case NotifyCollectionChangedAction.Replace:
                            // recording graph elements...
                            if (obj is IGraph)
                            {
                                // Replace on the graph keeps only the graph and the action.
                                _recordedObjects.Add(new List<object> { obj, cAction });
                            }
                            else
                            {
                                // Replace elsewhere keeps the full collection arguments, so both
                                // old and new items stay available.
                                _recordedObjects.Add(new List<object> { obj, ocArgs.NotifyCollectionChangedEventArgs, cAction });
                            }

                            break;
                    }

                    break;
            }
        }

        public void Clear()
        {
            _recordedObjects.Clear();
        }

        public IEnumerable<IEnumerable<object>> RecordedObjects
        {
            get
            {
                return _recordedObjects;
            }
        }
    }
}
