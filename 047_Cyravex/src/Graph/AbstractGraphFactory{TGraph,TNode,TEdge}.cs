using System.Collections.Generic;

namespace Cyravex.Graph
{
	/// <summary>
	/// Base class of a graph factory which creates various graph related objects.
	/// </summary>
	/// <typeparam name="TGraph">The type of the graph which will be created.</typeparam>
	/// <typeparam name="TNode">The type of the node which will be created.</typeparam>
	/// <typeparam name="TEdge">The type of the edge which will be created.</typeparam>
	public abstract class AbstractGraphFactory<TGraph, TNode, TEdge>
	{
		/// <summary>
		/// Clones a given <paramref name="source"/> and applies the data to the given <paramref name="target"/>.
		/// </summary>
		/// <param name="source">The graph to copy.</param>
		/// <param name="target">The graph which will get the copied data.</param>
		/// <returns>The target.</returns>
		public abstract TGraph CloneGraph(TGraph source, TGraph target);
		/// <summary>
		/// Creates an empty edge.
		/// </summary>
		
		/// <returns>An empty edge.</returns>
		public abstract TEdge CreateEdge();
		/// <summary>
		/// Creates an edge with the given <see cref="IKeyValueContainer{TKey,TValue}.Properties">properties</see>.
		/// </summary>
		/// <param name="properties">The properties of the edge.</param>
		/// <returns>An edge with the given properties.</returns>
		public abstract TEdge CreateEdge(IDictionary<string, object> properties);
		/// <summary>
		/// Creates an edge which is connected to the <paramref name="source"/> and <paramref name="target"/>.
		/// </summary>
		/// <param name="source">The source of the edge.</param>
		/// <param name="target">The target of the edge.</param>
		/// <returns>An edge which is connected to the two given nodes.</returns>
		public abstract TEdge CreateEdge(TNode source, TNode target);
		/// <summary>
		/// Creates an edge from a prototype copy.
		/// </summary>
		/// <param name="edge">The edge to copy.</param>
		/// <returns>An edge with the same properties as the given <paramref name="edge"/>.</returns>
		public abstract TEdge CreateEdgeFromPrototype(TEdge edge);
		/// <summary>
		/// Creates edges between nodes of the given graph and a mapping of nodes.
		/// </summary>
		/// <param name="graph">The graph containing the nodes to create the edges between.</param>
		/// <param name="nodesMapping">The nodes mapping.</param>
		/// <returns>An enumerable collection of edges.</returns>
		public abstract IEnumerable<TEdge> CreateEdgesFromPrototype(TGraph graph, IEnumerable<KeyValuePair<TNode, TNode>> nodesMapping);
		/// <summary>
		/// Creates an empty graph.
		/// </summary>
		
		/// <returns>An empty graph.</returns>
		public abstract TGraph CreateGraph();
		/// <summary>
		/// Creates a graph from a prototype copy.
		/// </summary>
		/// <param name="graph">The graph to copy.</param>
		/// <param name="includeAllNodes">if set to <c>true</c> the new graph will include all nodes of the given <paramref name="graph"/>.</param>
		/// <returns>The copy of the original graph.</returns>
		public abstract TGraph CreateGraphFromPrototype(TGraph graph, bool includeAllNodes = false);
		/// <summary>
		/// Creates a graph from a prototype copy.
		/// </summary>
		/// <param name="graph">The graph to copy.</param>
		/// <param name="nodeMappings">A mapping of the nodes between the copy and the original.</param>
		/// <param name="includeAllNodes">if set to <c>true</c> the new graph will include all nodes of the given <paramref name="graph"/>.</param>
		/// <returns>The copy of the original graph.</returns>
		public abstract TGraph CreateGraphFromPrototype(TGraph graph, IDictionary<TNode, TNode> nodeMappings, bool includeAllNodes = false);
		/// <summary>
		/// Creates an empty node.
		/// </summary>
		/// <returns>An empty node.</returns>
		public abstract TNode CreateNode();
		/// <summary>
		/// Creates a node containing the given properties.
		/// </summary>
		/// <param name="args">Tupled properties.</param>
		/// <returns>A node containing the given properties.</returns>
		public abstract TNode CreateNode(params KeyValuePair<string, object>[] args);
		/// <summary>
		/// Creates a node with the given <see cref="IKeyValueContainer{TKey,TValue}.Properties">properties</see>.
		/// </summary>
		/// <param name="properties">The properties of the node.</param>
		/// <returns>A node with the given properties.</returns>
		public abstract TNode CreateNode(IDictionary<string, object> properties);
		/// <summary>
		/// Creates a node from a prototype copy.
		/// </summary>
		/// <param name="node">The node to copy.</param>
		/// <returns>A node with the same properties as the given <paramref name="node"/>.</returns>
		public abstract TNode CreateNodeFromPrototype(TNode node);
		/// <summary>
		/// Creates a mapping of nodes from prototype copies.
		/// </summary>
		/// <param name="nodes">The nodes to copy and to put into the mapping.</param>
		public abstract IEnumerable<KeyValuePair<TNode, TNode>> CreateNodesFromPrototype(IEnumerable<TNode> nodes);
		/// <summary>
		/// Creates a new subgraph by copying all nodes and edges (of a specific kind) of the <paramref name="node"/> and
		///  all related nodes/edges recursively.
		/// </summary>
		/// <param name="graph">The graph.</param>
		/// <param name="node">The node.</param>
		/// <param name="aggregation">The kind of edges to use for recursive search.</param>
		/// <param name="predicate">A predicate which can be used for filtering nodes and edges.</param>
		/// <returns>A graph with the given node as start and root node and all its related nodes and edges copied recursively from <paramref name="node"/> as children.</returns>
		public abstract TGraph CreateSubGraphFromOutgoingEdges(TGraph graph, TNode node, AggregationType aggregation = AggregationType.Composite, System.Func<TEdge, bool> predicate = null);
	}
}
