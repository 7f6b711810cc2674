/*
 * Presents a graph as a tree: each proxy holds one node and creates child proxies on demand from
 * that node's composite outgoing edges, all sharing the same graph.
 */
namespace Cyravex.Graph
{
    using System.Collections.Generic;
    using System.Linq;

    public class GraphTreeNodeProxy : IGraphTreeNodeProxy
    {
        readonly IGraph _graph;
        readonly INode _node;

        public GraphTreeNodeProxy(IGraph graph)
        {
            _graph = graph;
            // First root node, or null when the graph has none.
            _node = _graph.RootNodes.FirstOrDefault();
        }

        public GraphTreeNodeProxy(IGraph graph, INode node)
        {
            _graph = graph;
            _node = node;
        }

        public IEnumerable<IGraphTreeNodeProxy> Children
        {
            get
            {
                // Recomputed on each enumeration, so the children follow the graph's current
                // edges.
                IEnumerable<INode> childNodes = _graph.GetNodesFromOutgoingEdges(_node, AggregationType.Composite, null);
                
                foreach (INode childNode in childNodes)
                {
                    yield return new GraphTreeNodeProxy(_graph, childNode);
                }
            }
        }

        public INode Node
        {
            get
            {
                return _node;
            }
        }
    }
}
