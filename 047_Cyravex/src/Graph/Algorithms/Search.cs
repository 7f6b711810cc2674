/*
 * Fixes the generic Search to the IGraph, INode and IEdge types.
 */
namespace Cyravex.Graph.Algorithms
{
    public class Search : Search<IGraph, INode, IEdge> {}
}
