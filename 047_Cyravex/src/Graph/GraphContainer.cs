/*
 * Holds the nodes and edges of one graph and keeps lookup indexes in step with them. Each element
 * is registered by Id in a dictionary that rejects duplicates. Each edge is also filed under its
 * source and target nodes, so incoming and outgoing edges are found without scanning. Elements are
 * meant to go through Add and Remove, and the container subscribes to each edge's ObjectChanged
 * event to re-file the edge when its Source or Target changes. Node Ids are changed through
 * ChangeId so the Id index follows. Serialize writes both collections as byte arrays, and
 * DeserializeAndAdd reads them back with nodes first.
 */
namespace Cyravex.Graph
{
    using global::Cyravex.Collections.Generic;
    using global::Cyravex.ComponentModel;
    using global::Cyravex.Runtime.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization;

    internal class GraphContainer
    {
        /// <summary>
        /// These two keys are shared by Serialize and DeserializeAndAdd and must stay identical in
        /// both.
        /// </summary>
        private const string EdgesPropertyName = "Edges";
        private const string NodesPropertyName = "Nodes";
        /// <summary>
        /// Maps a source node to the set of edges leaving it. A key exists only while its set is
        /// non-empty, because TryRemoveFromDictionary deletes emptied sets. Edges with a null
        /// Source are not filed.
        /// </summary>
        private readonly IDictionary<INode, ISet<IEdge>> _edgeSourceToEdges = new Dictionary<INode, ISet<IEdge>>();

        /// <summary>
        /// Same as the source index, keyed by Target, for incoming edges.
        /// </summary>
        private readonly IDictionary<INode, ISet<IEdge>> _edgeTargetToEdges = new Dictionary<INode, ISet<IEdge>>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated Id, which keeps Ids unique. Nodes
        /// and edges use separate dictionaries, so a node and an edge may share an Id.
        /// </summary>
        private readonly IDictionary<string, IEdge> _existingEdges = new Dictionary<string, IEdge>();
        private readonly IDictionary<string, INode> _existingNodes = new Dictionary<string, INode>();

        /// <summary>
        /// These public lists are filled last in Add, so collection-changed observers only see
        /// elements that are already indexed.
        /// </summary>
        public ObservableCollection<IEdge> Edges { get; } = new ObservableCollection<IEdge>();
        public ObservableCollection<INode> Nodes { get; } = new ObservableCollection<INode>();

        public void Add(IEdge edge)
        {
            if (edge == null)
            {
                throw new ArgumentNullException("edge");
            }

            // Registering the Id first means a duplicate Id throws before the edge is indexed
            // or has handlers attached.
            _existingEdges.Add(edge.Id, edge);

            // TryAddToDictionary skips a null endpoint, so such an edge is stored but missing from
            // the incoming or outgoing lookups until OnEdgeChanged files it once the endpoint is
            // set.
            TryAddToDictionary(_edgeSourceToEdges, edge.Source, edge);
            TryAddToDictionary(_edgeTargetToEdges, edge.Target, edge);
            // OnEdgeChanged re-files the edge whenever its Source or Target changes; Remove and
            // Clear detach both handlers again.
            edge.ObjectChanged += OnEdgeChanged;
            edge.ObjectChanged += OnIdChanged;

            Edges.Add(edge);
        }

        private static void OnIdChanged(object sender, ObjectChangedEventArgs e)
        {
            if (e.PropertyChangedEventArgs != null)
            {
            }
        }

        public void Add(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // A duplicate node Id throws here, before the handler is attached or the node appears
            // in Nodes.
            _existingNodes.Add(node.Id, node);
            node.ObjectChanged += OnIdChanged;
            Nodes.Add(node);
        }

        public void Add(IEnumerable<IEdge> edges)
        {
            // Elements are added one at a time; if one throws, the ones before it stay in the
            // container.
            foreach (IEdge edge in edges)
            {
                Add(edge);
            }
        }

        public void Add(IEnumerable<INode> nodes)
        {
            foreach (INode node in nodes)
            {
                Add(node);
            }
        }

        public void Clear()
        {
            // Handlers are detached before the lists are cleared, because afterwards the elements
            // can no longer be enumerated to unsubscribe them.
            foreach (IEdge edge in Edges)
            {
                edge.ObjectChanged -= OnEdgeChanged;
                edge.ObjectChanged -= OnIdChanged;
            }

            foreach (INode node in Nodes)
            {
                node.ObjectChanged -= OnIdChanged;
            }

            Edges.Clear();
            Nodes.Clear();
            _edgeSourceToEdges.Clear();
            _edgeTargetToEdges.Clear();
            _existingNodes.Clear();
            _existingEdges.Clear();
        }

        public bool Contains(INode node)
        {
            // The lookup is by Id only, so a different object carrying a registered Id also counts
            // as contained. The node must not be null.
            return _existingNodes.ContainsKey(node.Id);
        }

        public bool Contains(IEdge edge)
        {
            return _existingEdges.ContainsKey(edge.Id);
        }

        public void DeserializeAndAdd(SerializationInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Nodes are read and added before edges, matching the order Serialize writes them. A
            // repeated Id in either list throws from Add and leaves whatever was added before it.
            ObservableCollection<INode> nodes =
                ((byte[])info.GetValue(NodesPropertyName, typeof(byte[]))).Deserialize<ObservableCollection<INode>>();
            Add(nodes);

            ObservableCollection<IEdge>
                edges =
                    ((byte[])info.GetValue(EdgesPropertyName, typeof(byte[]))).Deserialize<ObservableCollection<IEdge>>();

            Add(edges);
        }

        public IEnumerable<IEdge> GetIncomingEdges(INode node)
        {
            // A missing key means the node has no incoming edges, since empty sets are removed
            // from the index.
            if (!_edgeTargetToEdges.ContainsKey(node))
            {
                return Enumerable.Empty<IEdge>();
            }

            // The index's own HashSet is returned, not a copy, so it reflects later adds and
            // removes. Changing the graph while enumerating the set makes its enumerator throw.
            IEnumerable<IEdge> edges = _edgeTargetToEdges[node];

            return edges;
        }

        public INode GetNode(string id)
        {
            return _existingNodes.GetKeyValue(id);
        }

        public IEdge GetEdge(string id)
        {
            return _existingEdges.GetKeyValue(id);
        }

        public IEnumerable<IEdge> GetOutgoingEdges(INode node)
        {
            if (!_edgeSourceToEdges.ContainsKey(node))
            {
                return Enumerable.Empty<IEdge>();
            }

            IEnumerable<IEdge> edges = _edgeSourceToEdges[node];

            return edges;
        }

        private void OnEdgeChanged(object sender, ObjectChangedEventArgs e)
        {
            // Only property changes carry Source or Target information; other ObjectChanged
            // notifications are ignored.
            if (e.PropertyChangedEventArgs == null)
            {
                return;
            }

            var edge = (IEdge) e.ChangedObject;
            // OldValue carries the endpoint before the change. For example, an edge moved from
            // node A to node B is removed from A's set, dropping A's key if that set empties, and
            // then added to B's set.
            var oldNode = e.OldValue as INode;

            if (e.PropertyChangedEventArgs.PropertyName == "Source")
            {
                TryRemoveFromDictionary(_edgeSourceToEdges, oldNode, edge);
                TryAddToDictionary(_edgeSourceToEdges, edge.Source, edge);
            }
            else if (e.PropertyChangedEventArgs.PropertyName == "Target")
            {
                TryRemoveFromDictionary(_edgeTargetToEdges, oldNode, edge);
                TryAddToDictionary(_edgeTargetToEdges, edge.Target, edge);
            }
        }

        public void Remove(IEdge edge)
        {
            if (edge == null)
            {
                throw new ArgumentNullException("edge");
            }

            // Removing an unknown Id or detaching a handler that is not attached has no effect, so
            // removing an edge that was never added does not throw.
            _existingEdges.Remove(edge.Id);
            edge.ObjectChanged -= OnEdgeChanged;
            edge.ObjectChanged -= OnIdChanged;

            TryRemoveFromDictionary(_edgeSourceToEdges, edge.Source, edge);
            TryRemoveFromDictionary(_edgeTargetToEdges, edge.Target, edge);

            Edges.Remove(edge);
        }

        public void Remove(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            node.ObjectChanged -= OnIdChanged;

            _existingNodes.Remove(node.Id);

            // Only the index sets keyed by this node are dropped. Edges that point at the node
            // stay in Edges, in _existingEdges and in the other endpoint's set.
            if (_edgeSourceToEdges.ContainsKey(node))
            {
                _edgeSourceToEdges.Remove(node);
            }

            if (_edgeTargetToEdges.ContainsKey(node))
            {
                _edgeTargetToEdges.Remove(node);
            }


            Nodes.Remove(node);
        }

        public void Serialize(SerializationInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The byte encoding comes from the Serialize extension; DeserializeAndAdd reads both
            // values back under the same keys.
            byte[] nodes = Nodes.Serialize();
            info.AddValue(NodesPropertyName, nodes, typeof(byte[]));

            byte[] edges = Edges.Serialize();
            info.AddValue(EdgesPropertyName, edges, typeof(byte[]));
        }

        private static void TryAddToDictionary(IDictionary<INode, ISet<IEdge>> dictionary, INode key, IEdge value)
        {
            if (key == null)
            {
                return;
            }

            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, new HashSet<IEdge>());
            }

            dictionary[key].Add(value);
        }

        private static void TryRemoveFromDictionary(IDictionary<INode, ISet<IEdge>> dictionary, INode key, IEdge value)
        {
            // Empty sets are deleted, so ContainsKey in GetIncomingEdges and GetOutgoingEdges
            // means the node has at least one edge.
            if (key == null || !dictionary.ContainsKey(key))
            {
                return;
            }

            dictionary[key].Remove(value);

            if (dictionary[key].Count == 0)
            {
                dictionary.Remove(key);
            }
        }

        public void ChangeId(INode node, string newId)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Both null and empty Ids throw ArgumentNullException.
            if (string.IsNullOrEmpty(newId))
            {
                throw new ArgumentNullException("newId");
            }

            if (node.Id == newId)
            {
                return;
            }

            // The new Id is checked before anything changes, so a clash leaves the node and all
            // indexes untouched.
            if (_existingNodes.ContainsKey(newId))
            {
                throw new ArgumentException("An item with the same key has already been added.", "newId");
            }

            // The handler is detached while the Id is rewritten, so the Id setter's change
            // notification does not reach this container in the middle of the update.
            node.ObjectChanged -= OnIdChanged;

            ISet<IEdge> oldSourceEdges = null;
            // The node's edge sets are taken out under the old Id and added back after the change,
            // so a node whose equality or hash follows its Id is found again. The sets are reused
            // as they are, not rebuilt.
            if (_edgeSourceToEdges.ContainsKey(node))
            {
                oldSourceEdges = _edgeSourceToEdges[node];
                _edgeSourceToEdges.Remove(node);
            }

            ISet<IEdge> oldTargetEdges = null;
            if (_edgeTargetToEdges.ContainsKey(node))
            {
                oldTargetEdges = _edgeTargetToEdges[node];
                _edgeTargetToEdges.Remove(node);
            }

            if (_existingNodes.ContainsKey(node.Id))
            {
                _existingNodes.Remove(node.Id);
            }

            node.Id = newId;

            if (oldSourceEdges != null)
            {
                _edgeSourceToEdges.Add(node, oldSourceEdges);
            }
            if (oldTargetEdges != null)
            {
                _edgeTargetToEdges.Add(node, oldTargetEdges);
            }
            // newId was checked as unused before any change was made.
            _existingNodes.Add(node.Id, node);

            node.ObjectChanged += OnIdChanged;
        }
    }
}
