using System.Text;

namespace Cyravex.Graph.GraphPathValues
{
    public class EdgeTerm<TNode, TEdge> : TerminalTerm<EdgeContext<TNode, TEdge>, string>
        where TNode : INode
        where TEdge : IEdge<TNode>
    {
        public const string EdgeTermStringFormat = "E{0}{1}{2}";

        /// <summary>
        /// Renders e.g. "E{Type=XEdge TargetType=Foo}". The path reader takes the first "Type="
        /// it finds, so a target type without the edge type follows an empty "Type=".
        /// </summary>
        public override string Interpret(EdgeContext<TNode, TEdge> context)
        {
            Input = context;

            if (context.Edge == null)
            {
                throw new TerminalTermException("EdgeContext.Input.Edge is null");
            }

            var type = new StringBuilder();

            if (context.IncludeType)
            {
                type.Append($"Type={context.Edge.GetType().Name}");
            }

            if (context.IncludeTargetType && context.Edge.Target != null)
            {
                type.Append(type.Length == 0 ? "Type= " : " ");
                type.Append($"TargetType={context.Edge.Target.GetType().Name}");
            }

            return string.Format(EdgeTermStringFormat, TermStringFormat.TerminalTermBegin, type, TermStringFormat.TerminalTermEnd);
        }
    }
}
