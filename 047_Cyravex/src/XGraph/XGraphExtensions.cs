/*
 * Finds the first node of type T among the nodes that a breadth-first search over incoming edges
 * returns, starting from a given node or from an edge's source.
 */
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using System;
using System.Linq;

namespace Cyravex.XGraph
{
    public static class XGraphExtensions
    {
        #region Static methods

        public static T GetParent<T>(this IXGraph graph, IXNode child)
            where T : IXNode
        {
            if (null == child)
            {
                throw new ArgumentNullException("child");
            }

            // Yields default(T) when no returned node is a T.
            return Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(graph, child, null).OfType<T>().FirstOrDefault();
        }

        public static T GetParent<T>(this IXGraph graph, IXEdge association)
            where T : IXNode
        {
            return Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(graph, association.Source, null).OfType<T>().FirstOrDefault();
        }

        #endregion
    }
}
