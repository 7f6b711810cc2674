/*
 * Binds the generic graph factory base to the IXGraph, IXNode and IXEdge types.
 */
namespace Cyravex.XGraph
{
    public abstract class AbstractGraphFactory : Cyravex.Graph.AbstractGraphFactory<IXGraph, IXNode, IXEdge>
    {
    }
}
