using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Graph
{
    using Cyravex.Graph.Algorithms;

    /// <summary>
    /// Provides extension methods for Cyravex.Graph objects
    /// </summary>
    public static class GraphExtensions
    {
        /// <summary>
        /// Gets the parent of the specified child.
        /// </summary>
        /// <typeparam name="T">The type of the parent.</typeparam>
        /// <param name="graph">The graph.</param>
        /// <param name="child">The child.</param>
        /// <returns>returns an instance of INode (the parent of the child node).</returns>
        public static T GetParent<T>(this IGraph graph, INode child)
            where T : INode
        {
            if (null == child)
            {
                throw new ArgumentNullException("child");
            }

            return
                Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(graph, child).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Gets the parent of the specified child.
        /// </summary>
        /// <typeparam name="T">The type of the parent.</typeparam>
        /// <param name="graph">The graph.</param>
        /// <param name="association">The association.</param>
        /// <returns>Return the parent, if the association exists within the graph, otherwise it returns null.</returns>
        public static T GetParent<T>(this IGraph graph, IEdge association)
            where T : INode
        {
            // Returns the default value when the edge is not part of the graph; otherwise the
            // parent is the first incoming node of the edge's source.
            if (!graph.ExistsEdge(association))
            {
                return default(T);
            }

            return
                Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(graph, association.Source).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Replugs the with new source.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="edge">The edge.</param>
        /// <param name="newSource">The new source.</param>
        public static void ReplugWithNewSource(this IGraph graph, IEdge edge, INode newSource)
        {
            if (null == edge)
            {
                throw new ArgumentNullException("edge");
            }

            if (null == newSource)
            {
                throw new ArgumentNullException("newSource");
            }

            edge.Source = newSource;
        }

        /// <summary>
        /// Replugs the with new target.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="edge">The edge.</param>
        /// <param name="newTarget">The new target.</param>
        public static void ReplugWithNewTarget(this IGraph graph, IEdge edge, INode newTarget)
        {
            if (null == edge)
            {
                throw new ArgumentNullException("edge");
            }

            if (null == newTarget)
            {
                throw new ArgumentNullException("newTarget");
            }

            edge.Target = newTarget;
        }

        /// <summary>
        /// Yields nodes in breadth-first order along composite outgoing edges and stops before
        /// yielding the end node. A node matched by the predicate is still yielded, but its
        /// children are not followed.
        /// </summary>
        public static IEnumerable<INode> SearchBreathFirstOutgoing2(this IGraph graph, INode start, INode end, Func<INode, bool> ignorePathPredicate)
        {
            if (start == null)
            {
                throw new ArgumentNullException("start");
            }

            List<INode> visitedNodes = new List<INode>();
            Queue<INode> queue = new Queue<INode>();
            queue.Enqueue(start);

            while (0 < queue.Count)
            {
                INode node = queue.Dequeue();
                // Nodes are marked when they are dequeued, not when they are queued, so a node
                // reached by two paths can be queued and yielded twice. The check compares Ids.
                visitedNodes.Add(node);

                if (end != null && node == end)
                {
                    yield break;
                }

                if (ignorePathPredicate(node))
                {
                    yield return node;
                    continue;
                }

                // The predicate runs after the end check and is called without a null test, so
                // ignorePathPredicate must not be null.
                foreach (INode outgoingNode in graph.GetNodesFromOutgoingEdges(node, AggregationType.Composite))
                {
                    var id = outgoingNode.Id;
                    if ((from visited in visitedNodes
                         where visited.Id == id
                         select visited).Any())
                    {
                        continue;
                    }

                    queue.Enqueue(outgoingNode);
                }

                yield return node;
            }

            visitedNodes.Clear();
        }
    }
}
