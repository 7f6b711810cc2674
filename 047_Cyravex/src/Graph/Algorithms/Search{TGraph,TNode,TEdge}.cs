using Cyravex.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Graph.Algorithms
{
    public class Search<TGraph, TNode, TEdge>
        where TGraph : IGraph<TGraph, TNode, TEdge>
        where TNode : INode
        where TEdge : IEdge<TNode>
    {
        
        ///<summary>
        ///Depth-first search
        ///</summary>
        public static class DepthFirst
        {
            /// <summary>
            /// Gets all incoming edges that are reachable from start node, from lower to higher level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming edges.</returns>
            public static IEnumerable<TEdge> IncomingEdges(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return IncomingEdges(graph, start, default(TNode), aggregation, predicate);
            }

            /// <summary>
            /// Gets all incoming edges that are reachable from start node, from lower to higher level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming edges.</returns>
            public static IEnumerable<TEdge> IncomingEdges(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return IncomingEdges(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets incoming edges to target node, from lower to higher level and left to right.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Edge aggregation behaviour.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming edges.</returns>
            public static IEnumerable<TEdge> IncomingEdges(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // This is an iterator, so these argument checks run on the first MoveNext, not
                // when the method is called.
                if (graph == null)
                    throw new ArgumentNullException("graph");
                if (start == null)
                    throw new ArgumentNullException("start");
                if (predicate == null)
                    predicate = a => true;

                // Nodes and edges are tracked in lists with linear lookups, so each check costs
                // time proportional to what has been visited so far.
                List<TNode> visitedNodes = new List<TNode>();

                // The start node is pushed before the loop, so it is always popped and recorded as
                // visited first.
                var nodes = new Stack<TNode>();
                nodes.Push(start);

                List<TEdge> visitedEdges = new List<TEdge>();
                Stack<TEdge> edges = new Stack<TEdge>();

                // Each pass pops one node and yields at most one edge from the edge stack, so edge
                // output follows the order in which edges were pushed.
                while (0 < nodes.Count)
                {
                    var node = nodes.Pop();
                    visitedNodes.Add(node);

                    // The end node is recorded as visited before the check, and the break ends the
                    // whole enumeration, not just this branch.
                    if (end != null && node.Equals(end))
                        yield break;

                    // The filtered edges are reversed before pushing, so the leftmost edge ends up
                    // on top of the stack and is popped first.
                    foreach (TEdge inEdge in graph.GetIncomingEdges(node, aggregation).Where(predicate).Reverse())
                    {
                        // prevent cycle by ignoring processed edges and source nodes
                        if (visitedEdges.All(visitedEdge => !visitedEdge.Equals(inEdge)))
                        {
                            // The edge is marked visited when it is pushed, not when it is
                            // yielded, so the same edge is never pushed twice even if several
                            // nodes lead to it.
                            visitedEdges.Add(inEdge);
                            edges.Push(inEdge);

                            //visit source node unless it has previously been visited
                            if (visitedNodes.All(visited => !visited.Equals(inEdge.Source)))
                            {
                                // A source node reached by several edges is pushed only if it has
                                // not already been popped. It can still sit on the stack more than
                                // once until it is popped.
                                nodes.Push(inEdge.Source);
                            }
                        }
                    }

                    // On an empty graph or an isolated start node, nothing is ever pushed here and
                    // the sequence is empty.
                    if (0 < edges.Count)
                        yield return edges.Pop();
                }

                while (0 < edges.Count)
                    yield return edges.Pop();
            }

            /// <summary>
            /// Gets all incoming nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming nodes</returns>
            public static IEnumerable<TNode> IncomingNodes(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return IncomingNodes(graph, start, default(TNode), aggregation, predicate);
            }

            /// <summary>
            /// Gets all incoming nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming nodes</returns>
            public static IEnumerable<TNode> IncomingNodes(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return IncomingNodes(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets incoming nodes connected with start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming nodes</returns>
            public static IEnumerable<TNode> IncomingNodes(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // Distinct is needed because one source can feed several of the returned edges.
                // The first occurrence decides each node's position.
                return IncomingEdges(graph, start, end, aggregation, predicate).Select(e => e.Source).Distinct();
            }

            /// <summary>
            /// Gets all outgoing edges that are reachable from start node, from top level to bottom level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing edges.</returns>
            public static IEnumerable<TEdge> OutgoingEdges(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return OutgoingEdges(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets all outgoing edges that are reachable from start node, from top level to bottom level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing edges.</returns>
            public static IEnumerable<TEdge> OutgoingEdges(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return OutgoingEdges(graph, start, default(TNode), aggregation, predicate);
            }

            /// <summary>
            /// Gets outgoing edges to target node, from top level to bottom level and left to right.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Edge aggregation behaviour.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing edges.</returns>
            public static IEnumerable<TEdge> OutgoingEdges(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // This is an iterator, so the null check on start runs only once the result is
                // enumerated.
                if (start == null)
                    throw new ArgumentNullException("start");
                if (predicate == null)
                {
                    predicate = _ => true;
                }

                var visited = new List<TEdge>();

                var stack = new Stack<TEdge>();
                // The start node's filtered outgoing edges are reversed, so the first edge from
                // the graph is popped first.
                stack.Push(graph.GetOutgoingEdges(start, aggregation).Where(predicate).Reverse());
                // The start node is recorded here because it never passes through the loop as an
                // edge target.
                var visitedNodes = new List<TNode>() { start };
                while (0 < stack.Count)
                {
                    var edge = stack.Pop();
                    // An edge counts as visited once it is popped. An edge still waiting on the
                    // stack is not pushed again.
                    visited.Add(edge);
                    // An edge that touches the end node at either end is not yielded, and
                    // enumeration stops at the first such edge.
                    if (end != null)
                    {
                        if (edge.Source.Equals(end))
                            break;
                        if (edge.Target.Equals(end))
                            break;
                    }
                    yield return edge;

                    //since flow is alywas only ascending or alywas only descending, we dont terminate branch
                    //when already processed node was visited, because we cannot traverse back
                    if (edge.Target != null)
                    {
                        // The descendants are reversed for the same left-to-right pop order as the
                        // start edges.
                        var descendents = graph.GetOutgoingEdges(edge.Target, aggregation).Where(predicate).Reverse();
                        visitedNodes.Add(edge.Target);
                        foreach (var descendent in descendents)
                        {
                            // Edges are compared by Id here rather than by Equals, so two
                            // instances with the same Id count as the same edge.
                            if (visited.All(v => v.Id != descendent.Id) && stack.All(s => s.Id != descendent.Id))
                            {
                                stack.Push(descendent);
                            }
                        }
                    }

                }
            }

            /// <summary>
            /// Gets all outgoing nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing nodes</returns>
            public static IEnumerable<TNode> OutgoingNodes(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return OutgoingNodes(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets all outgoing nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing nodes</returns>
            public static IEnumerable<TNode> OutgoingNodes(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return OutgoingNodes(graph, start, default(TNode), aggregation, predicate);
            }

            /// <summary>
            /// Gets outgoing nodes connected with start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing nodes</returns>
            public static IEnumerable<TNode> OutgoingNodes(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // Distinct collapses targets reached through several edges into one entry, kept at
                // its first position.
                return OutgoingEdges(graph, start, end, aggregation, predicate).Select(e => e.Target).Distinct();
            }
        }

        /// <summary>
        /// Breath-first search
        /// </summary>
        public static class BreathFirst
        {
            /// <summary>
            /// Gets all incoming edges that are reachable from start node, from lower to higher level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming edges.</returns>
            public static IEnumerable<TEdge> IncomingEdges(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return IncomingEdges(graph, start, default(TNode), aggregation, predicate);
            }

            /// <summary>
            /// Gets all incoming edges that are reachable from start node, from lower to higher level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming edges.</returns>
            public static IEnumerable<TEdge> IncomingEdges(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return IncomingEdges(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets incoming edges to target node, from lower to higher level and left to right.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Edge aggregation behaviour.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming edges.</returns>
            public static IEnumerable<TEdge> IncomingEdges(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // This is an iterator, so the null check runs only on the first MoveNext.
                if (start == null)
                    throw new ArgumentNullException("start");
                if (predicate == null)
                    predicate = a => true;

                var nodeQueue = new Queue<TNode>();
                nodeQueue.Enqueue(start);

                // Edges are deduplicated by their string Id. This alone keeps cycles from looping
                // forever, because nodes themselves are not tracked and can be enqueued again.
                var visitedEdges = new HashSet<string>();

                while (nodeQueue.Any())
                {
                    var currentNode = nodeQueue.Dequeue();
                    // Reaching the end node stops the whole search. Edges already yielded remain
                    // in the caller's sequence.
                    if (end != null && currentNode.Equals(end))
                        break;

                    var edgeQueue = new Queue<TEdge>();
                    var incomingEdges = graph.GetIncomingEdges(currentNode, aggregation).Where(predicate);
                    // All filtered incoming edges of one node are taken in graph order, with no
                    // reversal, so breadth-first output runs left to right per level.
                    edgeQueue.Enqueue(incomingEdges);

                    while (edgeQueue.Any())
                    {
                        var incomingEdge = edgeQueue.Dequeue();
                        var visitKey = incomingEdge.Id;
                        if (visitedEdges.Contains(visitKey))
                            continue;

                        visitedEdges.Add(incomingEdge.Id);
                        // The source node is enqueued even if it has been processed before. It is
                        // then expanded again, but edges it already produced are skipped by their
                        // Id.
                        nodeQueue.Enqueue(incomingEdge.Source);
                        yield return incomingEdge;
                    }
                }
                // This is reached only when enumeration runs to completion or hits the end node,
                // not when the caller stops enumerating early.
                visitedEdges.Clear();

            }

            /// <summary>
            /// Gets all incoming nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming nodes</returns>
            public static IEnumerable<TNode> IncomingNodes(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return IncomingNodes(graph, start, default(TNode), aggregation, predicate);
            }

            /// <summary>
            /// Gets all incoming nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming nodes</returns>
            public static IEnumerable<TNode> IncomingNodes(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return IncomingNodes(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets incoming nodes connected with start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Incoming nodes</returns>
            public static IEnumerable<TNode> IncomingNodes(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // There is no Distinct here, unlike the other node queries, so a source reached
                // through several edges appears once per edge.
                return IncomingEdges(graph, start, end, aggregation, predicate).Select(inEdge => inEdge.Source);
            }

            /// <summary>
            /// Gets all outgoing edges that are reachable from start node, from top level to bottom level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing edges.</returns>
            public static IEnumerable<TEdge> OutgoingEdges(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return OutgoingEdges(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets all outgoing edges that are reachable from start node, from top level to bottom level and left to right. Prevents recursion.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing edges.</returns>
            public static IEnumerable<TEdge> OutgoingEdges(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return OutgoingEdges(graph, start, default(TNode), aggregation, predicate);
            }

            /// <summary>
            /// Gets outgoing edges to target node, from top level to bottom level and left to right.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Edge aggregation behaviour.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing edges.</returns>
            public static IEnumerable<TEdge> OutgoingEdges(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // This is an iterator, so the check runs only when enumeration begins.
                if (start == null)
                    throw new ArgumentNullException("start");
                if (predicate == null)
                {
                    predicate = _ => true;
                }

                var visitedEdges = new HashSet<string>();

                var edges = new Queue<TEdge>();
                var queueEdges = graph.GetOutgoingEdges(start, aggregation).Where(predicate);
                edges.Enqueue(queueEdges);
                // This set mirrors the queue's contents, so membership checks are constant time
                // instead of a scan of the queue. It compares edges with TEdge's own equality, not
                // by Id.
                var edgesInQueue = new HashSet<TEdge>(edges);

                while (0 < edges.Count)
                {
                    var edge = edges.Dequeue();
                    // The set is kept in step with the queue by removing each edge as it leaves
                    // it. Otherwise the edge could never be re-checked against the set.
                    edgesInQueue.Remove(edge);
                    // Marking the edge visited before the end check means an edge touching the end
                    // node also counts as visited, though it is not yielded.
                    visitedEdges.Add(edge.Id);
                    if (end != null)
                    {
                        if (edge.Source.Equals(end))
                            break;
                        if (edge.Target.Equals(end))
                            break;
                    }
                    //since flow is alywas only ascending or alywas only descending, we dont terminate branch
                    //when already processed node was visited, because we cannot traverse back
                    yield return edge;
                    if (edge.Target != null)
                    {
                        var descendents = graph.GetOutgoingEdges(edge.Target, aggregation).Where(predicate);
                        foreach (var descendent in descendents)
                        {
                            // Both checks are needed. visitedEdges blocks edges already dequeued,
                            // and edgesInQueue blocks edges that are still waiting, so no edge
                            // enters the queue twice.
                            if (!visitedEdges.Contains(descendent.Id) && !edgesInQueue.Contains(descendent))
                            {
                                edges.Enqueue(descendent);
                                edgesInQueue.Add(descendent);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Gets all outgoing nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing nodes</returns>
            public static IEnumerable<TNode> OutgoingNodes(TGraph graph, TNode start, Func<TEdge, bool> predicate = null)
            {
                return OutgoingNodes(graph, start, default(TNode), AggregationType.Composite, predicate);
            }

            /// <summary>
            /// Gets all outgoing nodes, which can be reached from start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing nodes</returns>
            public static IEnumerable<TNode> OutgoingNodes(TGraph graph, TNode start, AggregationType aggregation, Func<TEdge, bool> predicate = null)
            {
                return OutgoingNodes(graph, start, default(TNode), aggregation, predicate);
            }


            /// <summary>
            /// Gets outgoing nodes connected with start node, sorted from top level to bottom level and with left to right direction.
            /// </summary>
            /// <param name="graph">The instance.</param>
            /// <param name="start">The start node.</param>
            /// <param name="end">The node to stop at.</param>
            /// <param name="aggregation">Gets or sets edge handling of virtual and split up edges.</param>
            /// <param name="predicate">The predicate to match edge.</param>
            /// <returns>Outgoing nodes</returns>
            public static IEnumerable<TNode> OutgoingNodes(TGraph graph, TNode start, TNode end, AggregationType aggregation = AggregationType.Composite, Func<TEdge, bool> predicate = null)
            {
                // Distinct keeps only the first occurrence of a target reached through several
                // edges.
                return OutgoingEdges(graph, start, end, aggregation, predicate).Select(e => e.Target).Distinct();
            }
        }
    }
}
