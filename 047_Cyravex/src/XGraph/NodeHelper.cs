using Cyravex.Graph;

namespace Cyravex.XGraph
{
    /// <summary>
    /// Links edges to the nodes at their ends.
    /// </summary>
    public static class NodeHelper
    {
        public static void AddEdge(IXEdge edge)
        {
            if (edge?.Source == null || edge.Target == null)
            {
                throw new XNodeException("invalid edge");
            }

            edge.Source.AddEdge(edge);
            if (!ReferenceEquals(edge.Source, edge.Target))
            {
                edge.Target.AddEdge(edge);
            }
        }

        /// <summary>
        /// Unlinks the edge from the nodes at its ends, if it is of the given aggregation.
        /// </summary>
        public static void RemoveEdge(IXEdge edge, AggregationType aggregation)
        {
            edge.Source?.RemoveEdge(aggregation, edge);
            if (!ReferenceEquals(edge.Source, edge.Target))
            {
                edge.Target?.RemoveEdge(aggregation, edge);
            }
        }
    }
}
