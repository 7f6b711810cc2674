/*
 * Holds the brace delimiters that begin and end a terminal term in string form.
 */
namespace Cyravex.Graph.GraphPathValues
{
    public struct TermStringFormat
    {
        public const string TerminalTermBegin = "{";
        public const string TerminalTermEnd = "}";
    }
}
