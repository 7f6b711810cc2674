namespace Cyravex.Graph
{
    /// <summary>
    /// A node of a graph: a graph element that edges connect.
    /// </summary>
    public interface INode : IGraphElement, ICloneableAndUpdateable
    {
    }

    /// <summary>
    /// An edge between two <see cref="INode" />s.
    /// </summary>
    public interface IEdge : IEdge<INode>, ICloneableAndUpdateable
    {
    }

    /// <summary>
    /// A graph of <see cref="INode" />s and <see cref="IEdge" />s.
    /// </summary>
    public interface IGraph : IGraph<IGraph, INode, IEdge>
    {
    }
}
