using System.Text;

namespace Cyravex.Graph.GraphPathValues
{
    /// <summary>
    /// Joins node, edge and element terms, in the order they are added, into a graph path
    /// "GraphPath{...}" that GraphPathHelper resolves.
    /// </summary>
    public class GraphPathBuilder
    {
        public const string GraphPathPrefix = "GraphPath";

        private readonly StringBuilder _terms = new StringBuilder();

        public void AddEdge<TNode, TEdge>(EdgeContext<TNode, TEdge> context)
            where TNode : INode
            where TEdge : IEdge<TNode>
        {
            _terms.Append(new EdgeTerm<TNode, TEdge>().Interpret(context));
        }

        public void AddGraphElement(GraphElementContext context)
        {
            _terms.Append(new GraphElementTerm().Interpret(context));
        }

        public void AddNode(NodeContext context)
        {
            _terms.Append(new NodeTerm().Interpret(context));
        }

        public string Build()
        {
            return GraphPathPrefix + TermStringFormat.TerminalTermBegin + _terms + TermStringFormat.TerminalTermEnd;
        }
    }
}
