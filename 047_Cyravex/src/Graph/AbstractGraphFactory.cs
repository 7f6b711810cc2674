/*
 * Binds the generic graph factory base to the plain IGraph, INode and IEdge interfaces.
 */
namespace Cyravex.Graph
{
	public abstract class AbstractGraphFactory : AbstractGraphFactory<IGraph, INode, IEdge>
	{
	}
}
