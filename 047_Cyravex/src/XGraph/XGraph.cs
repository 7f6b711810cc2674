/*
 * Holds a graph whose edges live on the nodes. The graph stores only the nodes, in an observable
 * list plus a dictionary keyed by Id, and it builds its edge set by collecting the edges of every
 * node. Adding a node or an edge also pulls in the ends of its edges. Removing a node first takes
 * its edges off both end nodes and then drops the node. Each change to the node list moves
 * per-node change handlers and raises ObjectChanged, while changes inside nodes are forwarded only
 * when RaiseAggregatesObjectChanged is set. Serialization writes just the node list.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;

namespace Cyravex.XGraph
{
    /// <summary>
    /// Graph whose nodes hold their edges: an edge belongs to the graph as long as its ends do.
    /// Clearing the graph disposes its nodes unless <see cref="ClearWithoutDisposingNodes" /> is used.
    /// </summary>
    [Serializable]
    public class XGraph : IXGraph, ISerializable
    {
        /// <summary>
        /// Key under which GetObjectData stores the node list and the serialization constructor
        /// reads it back; both must use the same name.
        /// </summary>
        private const string NodesName = "Nodes";

        /// <summary>
        /// Ordered node list whose CollectionChanged event drives the handler wiring and the
        /// ObjectChanged notifications; every add and remove also updates _nodesById, so the two
        /// must change together.
        /// </summary>
        private readonly ObservableCollection<IXNode> _nodes = new ObservableCollection<IXNode>();

        [NonSerialized]
        private Dictionary<string, IXNode> _nodesById = new Dictionary<string, IXNode>();

        [NonSerialized]
        private ObjectChangedEventHandler _objectChanged;

        public XGraph()
        {
            // Because this subscription is made here, every later change to _nodes goes through
            // OnNodesCollectionChanged, including the re-adding done by the serialization
            // constructor, which chains to this one.
            _nodes.CollectionChanged += OnNodesCollectionChanged;
        }

        protected XGraph(SerializationInfo info, StreamingContext context) : this()
        {
            // Stored nodes are re-added with checkExistence off, so a duplicate Id in the list is
            // skipped rather than throwing.
            foreach (var node in (List<IXNode>)info.GetValue(NodesName, typeof(List<IXNode>)))
            {
                InternalAddNode(node, false);
            }
        }

        public event ObjectChangedEventHandler ObjectChanged
        {
            add { _objectChanged += value; }
            remove { _objectChanged -= value; }
        }

        /// <summary>
        /// AddEdge puts an edge on both of its ends, so Distinct drops the second copy. The
        /// sequence is lazy and is recomputed on every enumeration.
        /// </summary>
        public IEnumerable<IXEdge> Edges => _nodes.SelectMany(n => n.Edges).Distinct();

        public IEnumerable<IXNode> Nodes => _nodes;

        public bool RaiseAggregatesObjectChanged { get; set; }

        /// <summary>
        /// A root is any node that has no incoming Composite edge, as decided by IsRootNode.
        /// </summary>
        public IEnumerable<IXNode> RootNodes => _nodes.Where(IsRootNode);

        /// <summary>
        /// Adds the node alone, without touching its edges; with <paramref name="checkExistence" />
        /// a node whose Id is present already is refused.
        /// </summary>
        public void InternalAddNode(IXNode node, bool checkExistence = true)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // Example: adding a second node with Id A throws XGraphException by default; with
            // checkExistence false it is ignored, and the node indexed first stays.
            if (_nodesById.ContainsKey(node.Id))
            {
                if (checkExistence)
                {
                    throw new XGraphException("node " + node.Id + " exists");
                }

                return;
            }

            // The dictionary is filled before the list, because the list add raises
            // CollectionChanged, and subscribers then find the node already indexed.
            _nodesById.Add(node.Id, node);
            _nodes.Add(node);
        }

        /// <summary>
        /// The node itself is added strictly, so a duplicate Id throws. The other end of each of
        /// its direct edges is then added leniently; edges of those ends are not followed.
        /// </summary>
        public void AddNode(IXNode node)
        {
            InternalAddNode(node);
            foreach (var edge in node.Edges.ToList())
            {
                AddEndsOf(edge);
            }
        }

        /// <summary>
        /// Adds a node that no other node composes (e.g. the product definition of a product definition graph).
        /// </summary>
        public void AddRootNode(IXNode node)
        {
            // Same as AddNode; nothing marks the node as a root, because rootness follows only
            // from having no incoming Composite edges.
            AddNode(node);
        }

        public void AddEdge(IXEdge edge)
        {
            // Both ends are required. A null edge also ends up here, through the null-conditional.
            if (edge?.Source == null || edge.Target == null)
            {
                throw new XGraphException("invalid edge");
            }

            // The ends are added first, leniently, so an edge between nodes already in the graph
            // is accepted. Registering the edge on both ends afterwards is what makes it appear in
            // Edges.
            AddEndsOf(edge);
            edge.Source.AddEdge(edge);
            edge.Target.AddEdge(edge);
        }

        private void AddEndsOf(IXEdge edge)
        {
            // With checkExistence false this call is idempotent: an end whose Id is already
            // indexed is left as it is.
            InternalAddNode(edge.Source, false);
            InternalAddNode(edge.Target, false);
        }

        /// <summary>
        /// Adds the node and every node that a breadth-first search reaches over outgoing edges of
        /// the given aggregation, filtered by the predicate. Only the ends are added, because the
        /// edges are found on the nodes themselves.
        /// </summary>
        public void AddObjectGraph(IXNode node, AggregationType aggregation = AggregationType.Composite, Func<IXEdge, bool> predicate = null)
        {
            InternalAddNode(node, false);
            foreach (var edge in Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingEdges(this, node, aggregation, predicate).ToList())
            {
                AddEndsOf(edge);
            }
        }

        public void AddSubGraph(IXGraph subGraph, IXEdge edge)
        {
            // The node objects themselves are added, so this graph and subGraph share them
            // afterwards.
            foreach (var node in subGraph.Nodes.ToList())
            {
                InternalAddNode(node, false);
            }

            if (edge != null)
            {
                AddEdge(edge);
            }
        }

        public void AddSubGraph(AbstractGraphFactory<IXGraph, IXNode, IXEdge> factory, IXGraph subGraph, IXNode node)
        {
            // The roots are listed before any edge is created, because the edges created below
            // give each root an incoming edge; if those edges count as Composite, a lazy RootNodes
            // would stop yielding roots partway through the loop.
            var roots = subGraph.RootNodes.ToList();
            AddSubGraph(subGraph, null);
            foreach (var root in roots)
            {
                // Each former root of subGraph becomes the target of a new edge from node.
                AddEdge(factory.CreateEdge(node, root));
            }
        }

        /// <summary>
        /// Merges subGraph with target standing in for source. Every subGraph edge that touches
        /// source is detached from source and re-pointed to target, the other subGraph nodes are
        /// added, and the re-pointed edges are then registered on both of their ends.
        /// </summary>
        public void AddSubGraphToNodeByReplacingSourceNode(IXGraph subGraph, IXNode source, IXNode target)
        {
            // The edges are copied to a list first, because detaching an edge from source changes
            // the node edge lists that Edges is built from.
            foreach (var edge in subGraph.Edges.ToList())
            {
                if (Equals(edge.Source, source) || Equals(edge.Target, source))
                {
                    // The edge is removed from source while it still names source as an end. For a
                    // self-loop on source, both of the following branches run and both ends move
                    // to target.
                    source.RemoveEdge(AggregationType.All, edge);
                    if (Equals(edge.Source, source))
                    {
                        edge.Source = target;
                    }

                    if (Equals(edge.Target, source))
                    {
                        edge.Target = target;
                    }
                }
            }

            // Source is skipped, so it is not brought in from subGraph.
            foreach (var node in subGraph.Nodes.Where(n => !n.Equals(source)).ToList())
            {
                InternalAddNode(node, false);
            }

            // Edges from both lists that now touch target go through AddEdge, which adds their
            // ends and puts the edge on both end nodes.
            foreach (var edge in subGraph.Edges.Concat(target.Edges).Where(e => Equals(e.Source, target) || Equals(e.Target, target)).ToList())
            {
                AddEdge(edge);
            }
        }

        public void ChangeId(IXNode node, string newId)
        {
            // An empty new Id is refused just like a null one, with ArgumentNullException.
            if (string.IsNullOrEmpty(newId))
            {
                throw new ArgumentNullException(nameof(newId));
            }

            // An Id already held by another node is refused before anything changes, so a failed
            // rename leaves the index intact. Renaming a node to its current Id is allowed.
            if (node.Id != newId && _nodesById.ContainsKey(newId))
            {
                throw new ArgumentException("An item with the same key has already been added.", nameof(newId));
            }

            // The old key is removed before node.Id changes, because the key must match the Id at
            // the moment of removal.
            _nodesById.Remove(node.Id);
            node.Id = newId;
            _nodesById.Add(newId, node);
        }

        public void Clear()
        {
            // The loop runs over a copy of the list, so the list may change while nodes are
            // disposed; clearing happens only after every node has been disposed.
            foreach (var node in _nodes.ToList())
            {
                node.Dispose();
            }

            ClearWithoutDisposingNodes();
        }

        public void ClearWithoutDisposingNodes()
        {
            // The list and the index are emptied together, and the nodes themselves are left as
            // they are.
            _nodes.Clear();
            _nodesById.Clear();
        }

        public virtual object Clone()
        {
            // Cloning is delegated to XGraphFactory, which copies this graph into a graph created
            // by the same factory.
            var factory = new XGraphFactory();
            return factory.CloneGraph(this, factory.CreateGraph());
        }

        public IXGraph CreateSubGraphFromOutgoingEdges(IXNode node)
        {
            return new XGraphFactory().CreateSubGraphFromOutgoingEdges(this, node);
        }

        public IXGraph CreateSubGraphFromOutgoingEdges(IXGraph graph, IXNode node)
        {
            // Fills the given graph, not this one, with node and everything AddObjectGraph reaches
            // from it using its defaults: Composite aggregation and no predicate.
            graph.AddObjectGraph(node);
            return graph;
        }

        /// <summary>
        /// Only the outgoing edges of source, of every aggregation, are checked, so an edge running
        /// in the opposite direction does not count.
        /// </summary>
        public bool ExistsDirectedEdge(IXNode source, IXNode target) => source.GetOutgoingEdges(AggregationType.All).Any(e => Equals(e.Target, target));

        /// <summary>
        /// An edge counts only if its source is in this graph and holds the edge; the target is not
        /// checked.
        /// </summary>
        public bool ExistsEdge(IXEdge edge) => edge?.Source != null && ExistsNode(edge.Source) && edge.Source.Edges.Contains(edge);

        /// <summary>
        /// Direction is ignored here, unlike in ExistsDirectedEdge.
        /// </summary>
        public bool ExistsEdge(IXNode node1, IXNode node2) => GetEdges(node1, node2).Any();

        /// <summary>
        /// Membership is tested by Id, so a different object whose Id is already indexed also
        /// counts as present.
        /// </summary>
        public bool ExistsNode(IXNode node) => node != null && _nodesById.ContainsKey(node.Id);

        /// <summary>
        /// Linear scan over all edges; returns null when no edge has the Id.
        /// </summary>
        public IXEdge GetEdge(string id) => Edges.FirstOrDefault(e => e.Id == id);

        /// <summary>
        /// Searches node1's edge list for edges joining the two nodes in either direction. The
        /// result is a snapshot list, so callers may remove the returned edges while iterating over
        /// it.
        /// </summary>
        public IEnumerable<IXEdge> GetEdges(IXNode node1, IXNode node2) =>
            node1.Edges.Where(e => (Equals(e.Source, node1) && Equals(e.Target, node2)) || (Equals(e.Source, node2) && Equals(e.Target, node1))).ToList();

        public IEnumerable<IXEdge> GetIncomingEdges(IXNode node, AggregationType aggregation = AggregationType.Composite) => node.GetIncomingEdges(aggregation);

        /// <summary>
        /// A null Id and an unknown Id both give null instead of throwing.
        /// </summary>
        public IXNode GetNode(string id) => id != null && _nodesById.TryGetValue(id, out var node) ? node : null;

        /// <summary>
        /// A null predicate accepts every edge, and the sources are copied into a list.
        /// </summary>
        public IEnumerable<IXNode> GetNodesFromIncomingEdges(IXNode node, AggregationType aggregation = AggregationType.Composite, Func<IXEdge, bool> predicate = null) =>
            node.GetIncomingEdges(aggregation).Where(predicate ?? (_ => true)).Select(e => e.Source).ToList();

        /// <summary>
        /// OfType drops sources that are not of type T, so the result can be shorter than the
        /// number of incoming edges.
        /// </summary>
        public IEnumerable<T> GetNodesFromIncomingEdges<T>(IXNode node, AggregationType aggregation = AggregationType.Composite, Func<IXEdge, bool> predicate = null)
            where T : class, IXNode => GetNodesFromIncomingEdges(node, aggregation, predicate).OfType<T>();

        public IEnumerable<IXNode> GetNodesFromOutgoingEdges(IXNode node, AggregationType aggregation = AggregationType.Composite, Func<IXEdge, bool> predicate = null) =>
            node.GetOutgoingEdges(aggregation).Where(predicate ?? (_ => true)).Select(e => e.Target).ToList();

        public IEnumerable<T> GetNodesFromOutgoingEdges<T>(IXNode node, AggregationType aggregation = AggregationType.Composite, Func<IXEdge, bool> predicate = null)
            where T : class, IXNode => GetNodesFromOutgoingEdges(node, aggregation, predicate).OfType<T>();

        public IEnumerable<IXEdge> GetOutgoingEdges(IXNode node, AggregationType aggregation = AggregationType.Composite) => node.GetOutgoingEdges(aggregation);

        /// <summary>
        /// Arguments that are not IXNode are never roots. A node whose incoming edges are all
        /// non-Composite still is a root.
        /// </summary>
        public bool IsRootNode(INode node) => node is IXNode xNode && !xNode.GetIncomingEdges(AggregationType.Composite).Any();

        public void RemoveEdge(IXEdge edge)
        {
            // The edge leaves Edges only by being removed from both of its ends; an end that is
            // null is skipped.
            edge.Source?.RemoveEdge(AggregationType.All, edge);
            edge.Target?.RemoveEdge(AggregationType.All, edge);
        }

        public void RemoveEdges(IEnumerable<IXEdge> edges)
        {
            // The edges are copied first, because a caller such as RemoveNode passes a node's live
            // edge list, and RemoveEdge shrinks that list.
            foreach (var edge in edges.ToList())
            {
                RemoveEdge(edge);
            }
        }

        /// <summary>
        /// A null predicate removes every edge between the two nodes, in both directions.
        /// </summary>
        public void RemoveEdges(IXNode node1, IXNode node2, Func<IXEdge, bool> predicate) => RemoveEdges(GetEdges(node1, node2).Where(predicate ?? (_ => true)));

        /// <summary>
        /// Removes the node and takes its edges off the nodes at their other ends.
        /// </summary>
        public void RemoveNode(IXNode node)
        {
            // The edges go first, while the node still lists them; the node is then dropped from
            // the list and the index. The nodes at the other ends stay in the graph.
            RemoveEdges(node.Edges);
            UncheckedRemoveNode(node);
        }

        public void RemoveNodes(IEnumerable<IXNode> nodes)
        {
            foreach (var node in nodes.ToList())
            {
                RemoveNode(node);
            }
        }

        /// <summary>
        /// Search wrappers that each pass this graph to the shared breadth-first or depth-first
        /// search. Overloads that take both an end and an edge predicate pass Composite explicitly;
        /// the others use the default of the search.
        /// </summary>
        public IEnumerable<IXNode> SearchBreathFirstIncoming(IXNode start, IXNode end = null) => Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(this, start, end);

        public IEnumerable<IXNode> SearchBreathFirstIncoming(IXNode start, Func<IXEdge, bool> edgePredicate) => Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(this, start, edgePredicate);

        public IEnumerable<IXNode> SearchBreathFirstIncoming(IXNode start, IXNode end, Func<IXEdge, bool> edgePredicate) => Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(this, start, end, AggregationType.Composite, edgePredicate);

        public IEnumerable<IXEdge> SearchBreathFirstIncomingEdges(IXNode start, IXNode end = null) => Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingEdges(this, start, end);

        public IEnumerable<IXEdge> SearchBreathFirstIncomingEdges(IXNode start, IXNode end, Func<IXEdge, bool> predicate) => Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingEdges(this, start, end, AggregationType.Composite, predicate);

        public IEnumerable<IXNode> SearchBreathFirstOutgoing(IXNode start) => Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes(this, start);

        public IEnumerable<IXEdge> SearchBreathFirstOutgoingEdges(IXNode start, IXNode end = null) => Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingEdges(this, start, end);

        public IEnumerable<IXNode> SearchDepthFirstIncoming(IXNode start, IXNode end = null) => Search<IXGraph, IXNode, IXEdge>.DepthFirst.IncomingNodes(this, start, end);

        public IEnumerable<IXNode> SearchDepthFirstOutgoing(IXNode start, IXNode end = null) => Search<IXGraph, IXNode, IXEdge>.DepthFirst.OutgoingNodes(this, start, end);

        /// <summary>
        /// Drops the node from the index and the list without touching its edges, so other nodes
        /// may still hold edges to it; RemoveNode calls this only after removing the edges.
        /// </summary>
        public void UncheckedRemoveNode(IXNode node)
        {
            // Removal is by the node's current Id, so an Id changed outside ChangeId no longer
            // matches its key.
            _nodesById.Remove(node.Id);
            _nodes.Remove(node);
        }

        public virtual void Update(object obj)
        {
            // Any argument that is not an IXGraph is refused with ArgumentOutOfRangeException.
            if (!(obj is IXGraph graph))
            {
                throw new ArgumentOutOfRangeException(nameof(obj));
            }

            // Replaces the node set with the other graph's nodes, which are shared rather than
            // copied; the nodes dropped here are not disposed.
            ClearWithoutDisposingNodes();
            foreach (var node in graph.Nodes)
            {
                InternalAddNode(node, false);
            }
        }

        /// <summary>
        /// The explicit interface member forwards to a protected virtual method, so subclasses can
        /// write values of their own.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => GetObjectData(info, context);

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the nodes are written, as a List. The Id index is not written; it is rebuilt
            // when the nodes are re-added.
            info.AddValue(NodesName, _nodes.ToList(), typeof(List<IXNode>));
        }

        protected virtual void InvokeObjectChanged(ObjectChangedEventArgs args) => _objectChanged?.Invoke(this, args);

        private void OnNodesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OldItems and NewItems can be null depending on the kind of change, hence the empty
            // fallback. The handler is moved off removed nodes and onto added ones, so that only
            // member nodes forward their changes.
            foreach (var node in (e.OldItems ?? new object[0]).OfType<IXNode>())
            {
                node.ObjectChanged -= OnNodeObjectChanged;
            }

            foreach (var node in (e.NewItems ?? new object[0]).OfType<IXNode>())
            {
                node.ObjectChanged += OnNodeObjectChanged;
            }

            // Raised for every change to the list, whatever the value of
            // RaiseAggregatesObjectChanged.
            InvokeObjectChanged(new ObjectChangedEventArgs(this, Nodes, e));
        }

        private void OnNodeObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            // Changes inside nodes reach ObjectChanged subscribers only while this flag is set,
            // and the node's own arguments are wrapped.
            if (RaiseAggregatesObjectChanged)
            {
                InvokeObjectChanged(new ObjectChangedEventArgs(e));
            }
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Gives the non-serialized index a fresh, empty dictionary at the start of
            // deserialization.
            _nodesById = new Dictionary<string, IXNode>();
        }
    }
}
