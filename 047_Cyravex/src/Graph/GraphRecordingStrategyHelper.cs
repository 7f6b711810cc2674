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

                // The strategy records an element added to or removed from the graph as the
                // element followed by the collection action; a Replace record holds the graph
                // itself and is skipped.
                if (!(children[0] is IGraph) && children[1] is NotifyCollectionChangedAction action)
                {
                    yield return new KeyValuePair<NotifyCollectionChangedAction, object>(action, children[0]);
                }
            }
        }
    }
}
