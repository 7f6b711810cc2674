using System.Collections.Generic;

namespace Cyravex.Graph
{
    /// <summary>
    /// Directed edge between two nodes that also carries an aggregation kind.
    /// </summary>
    public interface IEdge<TNode> : IGraphElement
        where TNode : INode
    {
        AggregationType Aggregation { get; }

        TNode Source { get; set; }

        TNode Target { get; set; }

        /// <summary>
        /// Gets the nodes which are involved in the type of aggregation of the edge.
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        IEnumerable<TNode> Nodes { get; }

        /// <summary>
        /// Tells whether the edge belongs to the given aggregation kind.
        /// </summary>
        bool IsOfAggregation(AggregationType aggregation);
    }
}
