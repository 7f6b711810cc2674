namespace Cyravex.Graph.GraphPathValues
{
    public class GraphElementTerm : TerminalTerm<GraphElementContext, string>
    {
        public const string GraphElementTermStringFormat = "G{0}{1}{2}";

        /// <summary>
        /// Renders "G{Id=abc}", or "G{Id=abc Index=2}" for a template copy; the path reader finds
        /// the element by id and maps it to the copy with that index.
        /// </summary>
        public override string Interpret(GraphElementContext context)
        {
            Input = context;

            var term = $"Id={context.GraphElement.Id}";

            if (context.TemplateInstanceIndex.HasValue)
            {
                term += $" Index={context.TemplateInstanceIndex.Value}";
            }

            return string.Format(GraphElementTermStringFormat, TermStringFormat.TerminalTermBegin, term, TermStringFormat.TerminalTermEnd);
        }
    }
}
