/*
 * A typed transition keeps its predicate both as an expression and as a compiled delegate, which
 * the state machine calls for each trigger of type TTrigger.
 */
using System.Linq.Expressions;

namespace Cyravex.State
{
    /// <summary>
    /// A transition taken for a trigger of type TTrigger that fulfils its predicate (every trigger
    /// without a predicate).
    /// </summary>
    public class Transition<TTrigger> : TransitionBase, ITransition<TTrigger>
    {
        public Transition(IState source, IState target) : this(source, target, null)
        {
        }

        public Transition(IState source, IState target, Expression<Predicate<TTrigger>> predicate) : base(source, target)
        {
            // A missing predicate becomes accept-all, so Trigger always wraps a delegate.
            Predicate = predicate ?? (trigger => true);
            // Compiled once here rather than per trigger.
            Trigger = new NormalizedPredicate<TTrigger>(Predicate.Compile());
            TriggerType = typeof(TTrigger);
        }

        public Expression<Predicate<TTrigger>> Predicate { get; protected set; }

        public NormalizedPredicate Trigger { get; protected set; }

        public Type TriggerType { get; protected set; }

        public override object Clone()
        {
            // Passing Predicate compiles it again for the clone.
            var clone = new Transition<TTrigger>(Source, Target, Predicate);
            CopyPropertiesTo(clone);
            return clone;
        }
    }
}
