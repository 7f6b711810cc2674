/*
 * Captures the `CollectionChanged` handlers currently attached to a graph's edge and node
 * collections through `EventHelper`, so they can later be attached to another graph's collections.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cyravex.ComponentModel;

namespace Cyravex.Graph
{
    public class GraphEvents
    {
        public struct Events
        {
            public const string CollectionChanged = "CollectionChanged";
            public const string ObjectChanged = "ObjectChanged";
        }
        public NotifyCollectionChangedEventHandler EdgesChanged;

        public NotifyCollectionChangedEventHandler NodesChanged;

        public ObjectChangedEventHandler ObjectChanged;

        /// <summary>
        /// Call this before `SetEvents`; until then the handler fields are null and subscribing
        /// them attaches nothing.
        /// </summary>
        public void Save(IGraph graph)
        {
            EdgesChanged = EventHelper.GetEventHandler<NotifyCollectionChangedEventHandler>(
                            graph.Edges,
                            Events.CollectionChanged);
            NodesChanged = EventHelper.GetEventHandler<NotifyCollectionChangedEventHandler>(
                            graph.Nodes,
                            Events.CollectionChanged);
        }

        /// <summary>
        /// The casts throw `InvalidCastException` unless both collections are really
        /// `ObservableCollection` instances.
        /// </summary>
        public void SetEvents(IGraph graph)
        {
            ((ObservableCollection<IEdge>)(object)graph.Edges).CollectionChanged += EdgesChanged;
            ((ObservableCollection<INode>)(object)graph.Nodes).CollectionChanged += NodesChanged;
        }
    }
}
