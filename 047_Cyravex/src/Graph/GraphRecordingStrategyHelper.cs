namespace Cyravex.Graph
{
    using System;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.Linq;

    using Collections.Specialized;
    using ComponentModel;
    using Transaction;

    /// <summary>
    /// Reads graph-level collection changes from a recording strategy.
    /// </summary>
    public class GraphRecordingStrategyHelper
    {
        /// <summary>
        /// Runs lazily; the records are copied to a list only when enumeration starts, so a later
        /// Clear does not disturb a running enumeration.
        /// </summary>
        public static IEnumerable<KeyValuePair<NotifyCollectionChangedAction, object>> GetObjectsAddedOrRemovedFromGraph(
            IRecordingStrategy<IEnumerable<object>> strategy)
        {
            if (null == strategy)
            {
                throw new ArgumentNullException(nameof(strategy));
            }

            List<IEnumerable<object>> recordedObjects = strategy.RecordedObjects.ToList();

            foreach (IEnumerable<object> recordedObject in recordedObjects)
            {
                List<object> children = recordedObject.ToList();

                // Only records whose first item is the graph and whose second item is
                // ObjectChangedEventArgs yield here.
                if (children[0] is IGraph)
                {
                    ObjectChangedEventArgs eventArgs = children[1] as ObjectChangedEventArgs;

                    if (null != eventArgs && ObjectChangedAction.CollectionChanged == eventArgs.Action)
                    {
                        KeyValuePair<NotifyCollectionChangedAction, object> change = eventArgs.NotifyCollectionChangedEventArgs.GetEventData();

                        // Reset events carry no single item and are skipped.
                        if (NotifyCollectionChangedAction.Reset != change.Key)
                            yield return change;
                    }
                }
            }
        }
    }
}
