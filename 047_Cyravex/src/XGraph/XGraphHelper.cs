/*
 * Changes graph membership and edge endpoints in place: Replace refills a target graph with the
 * source's own node objects, and the two ReplaceEdge methods move one end of an edge to a node
 * already in the graph.
 */
using System;
using Cyravex.Graph;

namespace Cyravex.XGraph
{
    public static class XGraphHelper
    {
        #region Static methods

        public static void Replace(this IXGraph source, IXGraph target)
        {
            target.Clear();

            var graph = (XGraph)target;

            foreach (var node in source.Nodes)
            {
                // The same node instances are added, not copies, so afterwards both graphs hold
                // them.
                graph.InternalAddNode(node, false);
            }
        }

        public static void ReplaceEdgeSource(IXGraph graph, IXEdge edge, IXNode source)
        {
            if (null == edge)
            {
                throw new ArgumentNullException("edge");
            }

            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            if (!graph.ExistsNode(source))
            {
                throw new XGraphException("source does not exist");
            }

            // The edge leaves the graph before its endpoint changes and is then registered again
            // through NodeHelper under the new endpoint.
            graph.RemoveEdge(edge);

            edge.Source = source;

            NodeHelper.AddEdge(edge);
        }

        public static void ReplaceEdgeTarget(IXGraph graph, IXEdge edge, IXNode target)
        {
            if (null == edge)
            {
                throw new ArgumentNullException("edge");
            }

            if (null == target)
            {
                throw new ArgumentNullException("target");
            }

            if (!graph.ExistsNode(target))
            {
                throw new XGraphException("target does not exist");
            }

            // Same order as ReplaceEdgeSource, for the target end.
            graph.RemoveEdge(edge);

            edge.Target = target;

            NodeHelper.AddEdge(edge);
        }

        #endregion
    }
}
