using Cyravex.Graph;

namespace Cyravex.XGraph
{
    /// <summary>
    /// A node that keeps its own edges.
    /// </summary>
    public interface IXNode : INode, IDisposable
    {
        IEnumerable<IXEdge> Edges { get; }

        bool AddEdge(params IXEdge[] edges);

        void UncheckedAddEdge(IXEdge edge);

        void Clear();

        IEnumerable<IXEdge> GetIncomingEdges(AggregationType aggregation = AggregationType.Composite);

        IEnumerable<IXEdge> GetOutgoingEdges(AggregationType aggregation = AggregationType.Composite);

        bool RemoveEdge(AggregationType aggregation = AggregationType.Composite, params IXEdge[] edges);
    }

    /// <summary>
    /// An edge between two <see cref="IXNode" />s.
    /// </summary>
    public interface IXEdge : IEdge<IXNode>, ICloneableAndUpdateable
    {
    }

    /// <summary>
    /// A graph whose edges are held by its nodes.
    /// </summary>
    public interface IXGraph : IGraph<IXGraph, IXNode, IXEdge>
    {
        void AddObjectGraph(IXNode node, AggregationType aggregation = AggregationType.Composite, Func<IXEdge, bool> predicate = null);

        void RemoveEdge(IXEdge edge);
    }
}
