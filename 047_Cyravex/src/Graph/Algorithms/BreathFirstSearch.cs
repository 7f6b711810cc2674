/*
 * Lazily walks a graph's composite outgoing edges breadth-first from a start node, yielding each
 * edge as it is dequeued and skipping edges the predicate rejects. Because the method is an
 * iterator, the null check on start only runs once enumeration begins, not when the method is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;

namespace Cyravex.Graph.Algorithms
{
    public class BreathFirstSearch
    {
        public static IEnumerable<IEdge> OutgoingEdges(IGraph graph, INode start, INode end = null, Func<IEdge, bool> predicate = null)
        {
            if (start == null)
                throw new ArgumentNullException("start");

            var visitedEdges = new List<IEdge>();
            var stack = new Queue<IEdge>();

            foreach (var edge in graph.GetOutgoingEdges(start, AggregationType.Composite))
            {
                if (predicate == null || predicate(edge))
                    stack.Enqueue(edge);
            }

            while (0 < stack.Count)
            {
                IEdge edge = stack.Dequeue();
                visitedEdges.Add(edge);

                // The edge that touches end is recorded but not yielded; enumeration stops before
                // it.
                if (end != null && (edge.Source == end || edge.Target == end))
                    break;

                yield return edge;

                foreach (var outgoingEdge in graph.GetOutgoingEdges(edge.Target, AggregationType.Composite))
                {
                    if (!visitedEdges.Any(visited => visited.Equals(outgoingEdge)) && (predicate == null || predicate(outgoingEdge)))
                    {
                        stack.Enqueue(outgoingEdge);
                    }
                }
            }
        }
    }
}
