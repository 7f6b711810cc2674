/*
 * A term that interprets a TIn context into a TOut result and also exposes its input.
 */
namespace Cyravex.Graph
{
    public interface ITerminalTerm<TIn, out TOut> : IInterpreterContext<TIn>
    {
        TOut Interpret(TIn context);
    }
}
