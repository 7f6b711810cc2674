using Cyravex.XGraph;

namespace Cyravex.Graph
{
    /// <summary>
    /// The root nodes (nodes without a composing parent) of a graph that are of a given type.
    /// </summary>
    public static class GraphRootNodeExtensions
    {
        public static IEnumerable<T> GetRootNodesOfType<T>(this IGraph graph)
        {
            return graph.RootNodes.OfType<T>();
        }

        public static IEnumerable<T> GetRootNodesOfType<T>(this IXGraph graph)
        {
            return graph.RootNodes.OfType<T>();
        }
    }
}
