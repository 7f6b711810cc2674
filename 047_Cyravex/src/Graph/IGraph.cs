using Cyravex.ComponentModel;
using System;
using System.Collections.Generic;

namespace Cyravex.Graph
{
    /// <summary>
    /// Graph of nodes and edges that can be cloned and updated and reports object changes.
    /// </summary>
    public interface IGraph<TGraph, TNode, TEdge> : INotifyObjectChanged, ICloneableAndUpdateable
        where TNode : INode
        where TEdge : IEdge<TNode>
    {
        IEnumerable<TEdge> Edges { get; }

        /// <summary>
        /// Gets all <see cref="TNode" /> within the graph.
        /// </summary>
        IEnumerable<TNode> Nodes { get; }

        /// <summary>
        /// Controls whether object changes of aggregated elements are raised as changes of the
        /// graph.
        /// </summary>
        bool RaiseAggregatesObjectChanged { get; set; }

        IEnumerable<TNode> RootNodes { get; }

        void AddEdge(TEdge edge);

        void AddNode(TNode node);

        /// <summary>
        /// Adds another graph part to graph with an addhoc edge given by parameter.
        /// </summary>
        /// <param name="subGraph">The sub graph.</param>
        /// <param name="edge">The edge.</param>
        void AddSubGraph(TGraph subGraph, TEdge edge);

        /// <summary>
        /// Attaches a subgraph built through the factory to the given node.
        /// </summary>
        void AddSubGraph(AbstractGraphFactory<TGraph, TNode, TEdge> factory, TGraph subGraph, TNode node);

        /// <summary>
        /// Attaches a subgraph at the target while taking the place of the source node.
        /// </summary>
        void AddSubGraphToNodeByReplacingSourceNode(TGraph subGraph, TNode source, TNode target);

        /// <summary>
        /// Changes a node's id through the graph, which keeps the graph's id lookup in step.
        /// </summary>
        void ChangeId(TNode node, string newId);

        void Clear();

        TGraph CreateSubGraphFromOutgoingEdges(TNode node);

        TGraph CreateSubGraphFromOutgoingEdges(TGraph graph, TNode node);

        /// <summary>
        /// Checks only an edge running from source to target, unlike ExistsEdge for two nodes.
        /// </summary>
        bool ExistsDirectedEdge(TNode source, TNode target);

        bool ExistsEdge(TEdge edge);

        /// <summary>
        /// Matches edges in either direction between the two nodes.
        /// </summary>
        bool ExistsEdge(TNode node1, TNode node2);

        bool ExistsNode(TNode node);

        TEdge GetEdge(string id);

        /// <summary>
        /// Gets any edges beetwen <paramref name="node1" /> and <paramref name="node2" />. The
        /// direction is unattended due to igraph's bidirectional character.
        /// </summary>
        /// <param name="node1">The first node, not null.</param>
        /// <param name="node2">The next node, not null.</param>
        IEnumerable<TEdge> GetEdges(TNode node1, TNode node2);

        /// <summary>
        /// Composite aggregation is the default, so shared edges are left out unless asked for.
        /// </summary>
        IEnumerable<TEdge> GetIncomingEdges(TNode node, AggregationType aggregation = AggregationType.Composite);

        TNode GetNode(string id);

        /// <summary>
        /// Gets the nodes from incoming edges. Additionally a predicate for edges can be passed.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="aggregation"></param>
        /// <param name="predicate">The edge predicate.</param>
        IEnumerable<TNode> GetNodesFromIncomingEdges(TNode node, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null);

        /// <summary>
        /// Gets the incoming nodes by type.
        /// </summary>
        /// <typeparam name="T">Generic type of wished nodes.</typeparam>
        /// <param name="node">The node.</param>
        /// <param name="aggregation"></param>
        /// <param name="predicate">The edge predicate.</param>
        /// <returns></returns>
        IEnumerable<T> GetNodesFromIncomingEdges<T>(TNode node, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            where T : class, TNode;

        /// <summary>
        /// Gets the nodes from all outgoing edges. Additionally a predicate for edges can be passed.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="aggregation"></param>
        /// <param name="predicate">The edge predicate.</param>
        IEnumerable<TNode> GetNodesFromOutgoingEdges(TNode node, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null);

        /// <summary>
        /// Gets the outgoing nodes by type.
        /// </summary>
        /// <typeparam name="T">Generic type of wished nodes.</typeparam>
        /// <param name="node">The node.</param>
        /// <param name="aggregation"></param>
        /// <param name="predicate">The edge predicate.</param>
        /// <returns></returns>
        IEnumerable<T> GetNodesFromOutgoingEdges<T>(TNode node, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            where T : class, TNode;

        /// <summary>
        /// Composite aggregation is the default, so shared edges are left out unless asked for.
        /// </summary>
        IEnumerable<TEdge> GetOutgoingEdges(TNode node, AggregationType aggregation = AggregationType.Composite);

        /// <summary>
        /// Takes any INode, not only the graph's node type.
        /// </summary>
        bool IsRootNode(INode node);

        void RemoveEdges(IEnumerable<TEdge> edges);

        /// <summary>
        /// Removes only the edges between the two nodes that match the predicate.
        /// </summary>
        void RemoveEdges(TNode node1, TNode node2, Func<TEdge, bool> predicate);

        void RemoveNode(TNode node);

        void RemoveNodes(IEnumerable<TNode> nodes);

        /// <summary>
        /// With no end given, the end node is the type's default value.
        /// </summary>
        IEnumerable<TNode> SearchBreathFirstIncoming(TNode start, TNode end = default(TNode));

        /// <summary>
        /// Searches breath firstly up from start to end while the condition is full filled.
        /// </summary>
        /// <param name="start">The node to start from.</param>
        /// <param name="edgePredicate">A method to implement the edge condition.</param>
        [Obsolete("Search.BreathFirst.IncomingNodes verwenden")]
        IEnumerable<TNode> SearchBreathFirstIncoming(TNode start, Func<TEdge, bool> edgePredicate);

        /// <summary>
        /// Searches breath firstly up from start to end while the condition is full filled.
        /// </summary>
        /// <param name="start">The node to start from.</param>
        /// <param name="end">The node to end.</param>
        /// <param name="edgePredicate">A method to implement the edge condition.</param>
        [Obsolete("Search.BreathFirst.IncomingNodes verwenden")]
        IEnumerable<TNode> SearchBreathFirstIncoming(TNode start, TNode end, Func<TEdge, bool> edgePredicate);

        /// <summary>
        /// Searches edges upward, breadth first, from start toward end.
        /// </summary>
        [Obsolete("Search.BreathFirst.IncomingEdges verwenden")]
        IEnumerable<TEdge> SearchBreathFirstIncomingEdges(TNode start, TNode end = default(TNode));

        /// <summary>
        /// Searches breath firstly up from start to end while the condition is full filled.
        /// </summary>
        /// <param name="start">The node to start from.</param>
        /// <param name="end">The node to end.</param>
        /// <param name="predicate">A method to implement the edge condition.</param>
        [Obsolete("Search.BreathFirst.IncomingEdges verwenden")]
        IEnumerable<TEdge> SearchBreathFirstIncomingEdges(TNode start, TNode end, Func<TEdge, bool> predicate);

        /// <summary>
        /// Searchs breath firstly from the start downto its children.
        /// </summary>
        /// <param name="start">The node to start from.</param>
        [Obsolete("Search.BreathFirst.OutgoingNodes verwenden")]
        IEnumerable<TNode> SearchBreathFirstOutgoing(TNode start);

        /// <summary>
        /// Searches edges downward, breadth first, from start toward end.
        /// </summary>
        [Obsolete("Search.BreathFirst.OutgoingEdges verwenden")]
        IEnumerable<TEdge> SearchBreathFirstOutgoingEdges(TNode start, TNode end = default(TNode));

        /// <summary>
        /// Depth-first search upward from start toward end.
        /// </summary>
        [Obsolete("Search.DepthFirst.IncomingNodes verwenden")]
        IEnumerable<TNode> SearchDepthFirstIncoming(TNode start, TNode end = default(TNode));

        /// <summary>
        /// Depth-first search downward from start toward end.
        /// </summary>
        [Obsolete("Search.DepthFirst.OutgoingNodes verwenden")]
        IEnumerable<TNode> SearchDepthFirstOutgoing(TNode start, TNode end = default(TNode));

        /// <summary>
        /// Node removal without the checks done by RemoveNode.
        /// </summary>
        void UncheckedRemoveNode(TNode node);
    }
}
