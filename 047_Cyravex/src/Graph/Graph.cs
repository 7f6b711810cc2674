/*
 * Keeps nodes and edges in a GraphContainer and builds queries, subgraph merging and node removal
 * on top of it. The container's Nodes and Edges collections report their changes to the graph. The
 * graph forwards each change through ObjectChanged and, via Subscribe, attaches its handler to
 * every added element that reports its own changes, detaching it again from every removed one.
 * Element changes are passed on only while RaiseAggregatesObjectChanged is true. Serialization
 * writes just the container, so handlers and the RaiseAggregatesObjectChanged flag are not
 * restored. Most queries filter edges by aggregation and default to Composite.
 */
using System.Collections.Specialized;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.ComponentModel;
using Cyravex.Graph.Algorithms;

namespace Cyravex.Graph
{
    /// <summary>
    /// Graph of <see cref="INode" />s and <see cref="IEdge" />s kept in a <see cref="GraphContainer" />.
    /// Adding or removing elements is reported as a collection change of the graph; with
    /// <see cref="RaiseAggregatesObjectChanged" /> set, changes of the elements are passed on too,
    /// with the changed element as sender.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Nodes={Nodes.Count()}, Edges={Edges.Count()}")]
    public class Graph : IGraph, ISerializable
    {
        [NonSerialized]
        private GraphContainer _container;

        [NonSerialized]
        private ObjectChangedEventHandler _objectChanged;

        public Graph()
        {
            _container = new GraphContainer();
            _container.Nodes.CollectionChanged += OnNodesCollectionChanged;
            _container.Edges.CollectionChanged += OnEdgesCollectionChanged;
        }

        /// <summary>
        /// Chaining to this() attaches the collection handlers before the deserialized elements are
        /// added, so those elements get subscribed in the same way as ones added later.
        /// </summary>
        protected Graph(SerializationInfo info, StreamingContext context) : this()
        {
            _container.DeserializeAndAdd(info);
        }

        public event ObjectChangedEventHandler ObjectChanged
        {
            add { _objectChanged += value; }
            remove { _objectChanged -= value; }
        }

        public IEnumerable<IEdge> Edges => _container.Edges;

        public IEnumerable<INode> Nodes => _container.Nodes;

        public bool RaiseAggregatesObjectChanged { get; set; }

        public IEnumerable<INode> RootNodes => Nodes.Where(IsRootNode);

        public void AddEdge(IEdge edge)
        {
            _container.Add(edge);
        }

        public void AddNode(INode node)
        {
            _container.Add(node);
        }

        public void AddSubGraph(IGraph subGraph, IEdge edge)
        {
            if (subGraph == null)
            {
                throw new ArgumentNullException(nameof(subGraph));
            }

            // Only nodes and edges not already present are copied. A null edge is allowed and
            // simply skipped.
            AddElementsOf(subGraph);
            if (edge != null && !ExistsEdge(edge))
            {
                AddEdge(edge);
            }
        }

        public void AddSubGraph(AbstractGraphFactory<IGraph, INode, IEdge> factory, IGraph subGraph, INode node)
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            if (subGraph == null)
            {
                throw new ArgumentNullException(nameof(subGraph));
            }

            // The roots are taken from the subgraph's own edges before anything is merged. Each
            // root then gets a new edge from node. For a subgraph with composite edge A→B, the
            // roots are [A], and an edge node→A is added.
            var roots = subGraph.RootNodes.ToList();
            AddElementsOf(subGraph);
            foreach (var root in roots)
            {
                AddEdge(factory.CreateEdge(node, root));
            }
        }

        public void AddSubGraphToNodeByReplacingSourceNode(IGraph subGraph, INode source, INode target)
        {
            if (subGraph == null)
            {
                throw new ArgumentNullException(nameof(subGraph));
            }

            // Nodes equal to source are left out, and edges that touch source are redirected to
            // target. For subgraph edge S→X with source S and target T, X is added and the edge
            // becomes T→X. The edge objects of the subgraph are changed in place, and edges
            // already in this graph are not redirected.
            foreach (var node in subGraph.Nodes.Where(n => !n.Equals(source) && !ExistsNode(n)).ToList())
            {
                AddNode(node);
            }

            foreach (var edge in subGraph.Edges.Where(e => !ExistsEdge(e)).ToList())
            {
                if (Equals(edge.Source, source))
                {
                    edge.Source = target;
                }

                if (Equals(edge.Target, source))
                {
                    edge.Target = target;
                }

                AddEdge(edge);
            }
        }

        private void AddElementsOf(IGraph subGraph)
        {
            // The filtered sequences are copied to lists before anything is added, so the
            // ExistsNode and ExistsEdge checks run over a fixed set. Nodes are added before edges,
            // so endpoints that come from the subgraph are present when their edges go in.
            foreach (var node in subGraph.Nodes.Where(n => !ExistsNode(n)).ToList())
            {
                AddNode(node);
            }

            foreach (var edge in subGraph.Edges.Where(e => !ExistsEdge(e)).ToList())
            {
                AddEdge(edge);
            }
        }

        public void ChangeId(INode node, string newId)
        {
            _container.ChangeId(node, newId);
        }

        public void Clear()
        {
            _container.Clear();
        }

        public virtual object Clone()
        {
            var factory = new GraphFactory();
            // The copy is made by GraphFactory into a fresh graph created by the same factory.
            return factory.CloneGraph(this, factory.CreateGraph());
        }

        public IGraph CreateSubGraphFromOutgoingEdges(INode node)
        {
            return new GraphFactory().CreateSubGraphFromOutgoingEdges(this, node);
        }

        public IGraph CreateSubGraphFromOutgoingEdges(IGraph graph, INode node)
        {
            return new GraphFactory().CreateSubGraphFromOutgoingEdges(this, graph, node);
        }

        public bool ExistsDirectedEdge(INode source, INode target)
        {
            // Only edges leaving source are checked, of any aggregation. An edge target→source
            // does not count.
            return _container.GetOutgoingEdges(source).Any(e => Equals(e.Target, target));
        }

        public bool ExistsEdge(IEdge edge)
        {
            return _container.Contains(edge);
        }

        public bool ExistsEdge(INode node1, INode node2)
        {
            return GetEdges(node1, node2).Any();
        }

        public bool ExistsNode(INode node)
        {
            return _container.Contains(node);
        }

        public IEdge GetEdge(string id)
        {
            return _container.GetEdge(id);
        }

        public IEnumerable<IEdge> GetEdges(INode node1, INode node2)
        {
            // Both directions are collected, and Distinct drops an edge found in both halves. When
            // node1 and node2 are the same node, a self-loop appears once from each half and is
            // returned once.
            return _container.GetOutgoingEdges(node1).Where(e => Equals(e.Target, node2))
                .Concat(_container.GetOutgoingEdges(node2).Where(e => Equals(e.Target, node1)))
                .Distinct().ToList();
        }

        public IEnumerable<IEdge> GetIncomingEdges(INode node, AggregationType aggregation = AggregationType.Composite)
        {
            return _container.GetIncomingEdges(node).Where(e => e.IsOfAggregation(aggregation)).ToList();
        }

        public INode GetNode(string id)
        {
            return _container.GetNode(id);
        }

        public IEnumerable<INode> GetNodesFromIncomingEdges(INode node, AggregationType aggregation = AggregationType.Composite, Func<IEdge, bool> predicate = null)
        {
            // A null predicate keeps every edge. The result is a list of the sources of matching
            // incoming edges.
            return GetIncomingEdges(node, aggregation).Where(predicate ?? (_ => true)).Select(e => e.Source).ToList();
        }

        public IEnumerable<T> GetNodesFromIncomingEdges<T>(INode node, AggregationType aggregation = AggregationType.Composite, Func<IEdge, bool> predicate = null)
            where T : class, INode
        {
            // Nodes that are not of type T are dropped, not cast, so the result can be shorter
            // than the untyped query.
            return GetNodesFromIncomingEdges(node, aggregation, predicate).OfType<T>();
        }

        public IEnumerable<INode> GetNodesFromOutgoingEdges(INode node, AggregationType aggregation = AggregationType.Composite, Func<IEdge, bool> predicate = null)
        {
            return GetOutgoingEdges(node, aggregation).Where(predicate ?? (_ => true)).Select(e => e.Target).ToList();
        }

        public IEnumerable<T> GetNodesFromOutgoingEdges<T>(INode node, AggregationType aggregation = AggregationType.Composite, Func<IEdge, bool> predicate = null)
            where T : class, INode
        {
            return GetNodesFromOutgoingEdges(node, aggregation, predicate).OfType<T>();
        }

        public IEnumerable<IEdge> GetOutgoingEdges(INode node, AggregationType aggregation = AggregationType.Composite)
        {
            return _container.GetOutgoingEdges(node).Where(e => e.IsOfAggregation(aggregation)).ToList();
        }

        /// <summary>
        /// A root node has no incoming composite edge.
        /// </summary>
        public bool IsRootNode(INode node)
        {
            // Only composite edges count here. A node reached solely by edges of another
            // aggregation is still a root.
            return !_container.GetIncomingEdges(node).Any(e => e.IsOfAggregation(AggregationType.Composite));
        }

        public void RemoveEdges(IEnumerable<IEdge> edges)
        {
            // The sequence is copied first because callers pass lazy queries over the container,
            // such as RemoveNode's concatenation, which must not be enumerated while edges are
            // being removed.
            foreach (var edge in edges.ToList())
            {
                _container.Remove(edge);
            }
        }

        public void RemoveEdges(INode node1, INode node2, Func<IEdge, bool> predicate)
        {
            // A null predicate removes every edge between the two nodes, in either direction.
            RemoveEdges(GetEdges(node1, node2).Where(predicate ?? (_ => true)));
        }

        /// <summary>
        /// Removes the node together with all edges that reach it.
        /// </summary>
        public void RemoveNode(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // Edges of every aggregation, incoming and outgoing, are removed before the node
            // itself.
            RemoveEdges(_container.GetIncomingEdges(node).Concat(_container.GetOutgoingEdges(node)));
            _container.Remove(node);
        }

        public void RemoveNodes(IEnumerable<INode> nodes)
        {
            foreach (var node in nodes.ToList())
            {
                RemoveNode(node);
            }
        }

        public IEnumerable<INode> SearchBreathFirstIncoming(INode start, INode end = null)
        {
            return Search.BreathFirst.IncomingNodes(this, start, end);
        }

        public IEnumerable<INode> SearchBreathFirstIncoming(INode start, Func<IEdge, bool> edgePredicate)
        {
            return Search.BreathFirst.IncomingNodes(this, start, edgePredicate);
        }

        public IEnumerable<INode> SearchBreathFirstIncoming(INode start, INode end, Func<IEdge, bool> edgePredicate)
        {
            // These overloads that take a predicate always search along Composite edges.
            return Search.BreathFirst.IncomingNodes(this, start, end, AggregationType.Composite, edgePredicate);
        }

        public IEnumerable<IEdge> SearchBreathFirstIncomingEdges(INode start, INode end = null)
        {
            return Search.BreathFirst.IncomingEdges(this, start, end);
        }

        public IEnumerable<IEdge> SearchBreathFirstIncomingEdges(INode start, INode end, Func<IEdge, bool> predicate)
        {
            return Search.BreathFirst.IncomingEdges(this, start, end, AggregationType.Composite, predicate);
        }

        public IEnumerable<INode> SearchBreathFirstOutgoing(INode start)
        {
            return Search.BreathFirst.OutgoingNodes(this, start);
        }

        public IEnumerable<IEdge> SearchBreathFirstOutgoingEdges(INode start, INode end = null)
        {
            return Search.BreathFirst.OutgoingEdges(this, start, end);
        }

        public IEnumerable<INode> SearchDepthFirstIncoming(INode start, INode end = null)
        {
            return Search.DepthFirst.IncomingNodes(this, start, end);
        }

        public IEnumerable<INode> SearchDepthFirstOutgoing(INode start, INode end = null)
        {
            return Search.DepthFirst.OutgoingNodes(this, start, end);
        }

        public void UncheckedRemoveNode(INode node)
        {
            // Unlike RemoveNode, this leaves the edges that reach or leave the node in the
            // container.
            _container.Remove(node);
        }

        /// <summary>
        /// Takes over the nodes and edges of the given graph.
        /// </summary>
        public virtual void Update(object obj)
        {
            // Anything that is not an IGraph throws, and the graph is left unchanged.
            if (!(obj is IGraph graph))
            {
                throw new ArgumentOutOfRangeException(nameof(obj));
            }

            // The graph is cleared before the source is read, so passing the graph itself leaves
            // it empty.
            Clear();
            AddElementsOf(graph);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The explicit interface member calls a protected virtual method, so derived graphs
            // can add their own data to the serialized form.
            GetObjectData(info, context);
        }

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            _container.Serialize(info);
        }

        protected virtual void InvokeObjectChanged(object sender, ObjectChangedEventArgs args)
        {
            _objectChanged?.Invoke(sender, args);
        }

        private void OnNodesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Subscribe(e);
            // The graph is passed as the sender, and the arguments carry the Nodes sequence
            // together with the container's original change.
            InvokeObjectChanged(this, new ObjectChangedEventArgs(this, Nodes, e));
        }

        private void OnEdgesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Subscribe(e);
            InvokeObjectChanged(this, new ObjectChangedEventArgs(this, Edges, e));
        }

        private void Subscribe(NotifyCollectionChangedEventArgs e)
        {
            // Handlers are detached from removed items and attached to added ones. An element
            // therefore forwards its changes only while it belongs to the graph, and a Replace
            // swaps the subscription from the old element to the new one.
            foreach (var item in (e.OldItems ?? new object[0]).OfType<INotifyObjectChanged>())
            {
                item.ObjectChanged -= OnElementObjectChanged;
            }

            foreach (var item in (e.NewItems ?? new object[0]).OfType<INotifyObjectChanged>())
            {
                item.ObjectChanged += OnElementObjectChanged;
            }
        }

        private void OnElementObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            // When the flag is off, element changes are dropped, though the subscription remains.
            if (RaiseAggregatesObjectChanged)
            {
                InvokeObjectChanged(sender, e);
            }
        }
    }
}
