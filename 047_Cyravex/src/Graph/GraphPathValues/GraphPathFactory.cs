/*
 * Builds graph path strings by feeding contexts to a GraphPathBuilder in order and calling Build
 * once. One form names a graph element by id and template instance index, optionally followed by
 * an edge term. The others walk incoming nodes from a node, or from an edge's source, until an
 * element of type T, and emit them as node terms.
 */
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph.Algorithms;

namespace Cyravex.Graph.GraphPathValues
{
    public class GraphPathFactory<TGraph, TNode, TEdge>
        where TGraph : IGraph<TGraph, TNode, TEdge>
        where TNode : INode
        where TEdge : IEdge<TNode>
    {
        public string CreateDirectNodeGraphPath(GraphElementInstanceId elementInstanceId)
        {
            var builder = new GraphPathBuilder();
            builder.AddGraphElement(new GraphElementContext(elementInstanceId.GraphElement, elementInstanceId.TemplateInstanceIndex));

            return builder.Build();
        }

        public string CreateEdgePathToParent<T>(TGraph graph, TEdge edge, GraphElementInstanceId elementInstanceId, bool includeType = true, bool includeTargetType = true, string nodeProperty = null) where T : TNode
        {
            var builder = new GraphPathBuilder();
            builder.AddGraphElement(new GraphElementContext(elementInstanceId.GraphElement, elementInstanceId.TemplateInstanceIndex));
            builder.AddEdge(new EdgeContext<TNode, TEdge>(edge, includeType, includeTargetType));

            return builder.Build();
        }

        public string CreateGraphPathToParent<T>(TGraph graph, TNode node, bool includeType = true, string property = null) where T : TNode
        {
            // The start node is put ahead of the breadth-first sequence of its incoming nodes, and
            // Until ends that sequence at an element of type T. Reversing it below makes the path
            // run from that ancestor down to the node.
            var elements = node.Yield().Concat(Search<TGraph, TNode, TEdge>.BreathFirst.IncomingNodes(graph, node, null)).Until(item => item is T);

            var builder = new GraphPathBuilder();

            foreach (var element in elements.Reverse())
            {
                builder.AddNode(new NodeContext(element, includeType, property));
            }

            return builder.Build();
        }

        public string CreateGraphPathToParent<T>(TGraph graph, TEdge edge, bool includeType = true, bool includeTargetType = true, string nodeProperty = null) where T : TNode
        {
            var elements = edge.Source.Yield().Concat(Search<TGraph, TNode, TEdge>.BreathFirst.IncomingNodes(graph, edge.Source, null)).Until(item => item is T);

            var builder = new GraphPathBuilder();

            foreach (var element in elements.Reverse())
            {
                builder.AddNode(new NodeContext(element, includeType, nodeProperty));
            }

            // The edge term is added after all node terms, so it follows its source node in the
            // built path.
            builder.AddEdge(new EdgeContext<TNode, TEdge>(edge, includeType, includeTargetType));

            return builder.Build();
        }
    }
}
