/*
 * Base for terms that interpret an input into an output, exposing an Input that subclasses set.
 */
using Cyravex.Graph;

namespace Cyravex.Graph.GraphPathValues
{
    public abstract class TerminalTerm<TIn, TOut> : ITerminalTerm<TIn, TOut>, IInterpreterContext<TIn>
    {
        public abstract TOut Interpret(TIn context);

        public TIn Input { get; protected set; }
    }
}
