/*
 * Renders a NodeContext as one node term of a graph path, the form that GraphPathHelper parses
 * back.
 */
using System;
using System.Text;
using Cyravex.Graph;

namespace Cyravex.Graph.GraphPathValues
{
    public class NodeTerm : TerminalTerm<NodeContext, string>
    {
        public const string NodeTermStringFormat = "N{0}{1}{2}";

        /// <summary>
        /// Stores the context as Input, then writes Type= with the node's runtime type name when
        /// IncludeType is set. If a property is named, it adds Property= and the quoted property
        /// value, separated by spaces, for example N{Type=Pump Property=Name PropertyValue='P1'}. A
        /// null node throws TerminalTermException.
        /// </summary>
        public override string Interpret(NodeContext context)
        {
            Input = context;

            var type = new StringBuilder();

            if (context.Node == null)
            {
                throw new TerminalTermException("NodeContext.Input.Node is null");
            }

            if (context.IncludeType)
            {
                type.Append($"Type={context.Node.GetType().Name}");
            }

            if (!string.IsNullOrEmpty(context.Property))
            {
                if (type.Length != 0)
                {
                    type.Append(" ");
                }

                type.Append($"Property={context.Property}");
                type.Append(" ");
                type.Append($"PropertyValue='{context.Node.GetProperty(context.Property)}'");
            }

            return string.Format(NodeTermStringFormat, "{", type, "}");
        }
    }
}
