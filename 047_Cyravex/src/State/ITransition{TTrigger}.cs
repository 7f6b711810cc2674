using System;
using System.Linq.Expressions;

namespace Cyravex.State
{
    /// <summary>
    /// Describes a <see cref="ITransition{TTrigger}"/> with the support of predicates just depending on the correct triggertype <typeparamref name="TTrigger"/>, therefor the common matching process is avoided.
    /// </summary>
    /// <typeparam name="TTrigger">The type of the trigger used to check the <see cref="Predicate"/> against</typeparam>
    public interface ITransition<TTrigger> : ITransition
    {
        /// <summary>
        /// Gets the predicate, which can have any behaviour on matching against the <typeparamref name="TTrigger"/> apart from throwing an exception.
        /// No transition is allowed to be invoked on the predicate when this property is called, to avoid executino of any behavior, allthough that might still be possible. So it must be avoided.
        /// </summary>
        Expression<Predicate<TTrigger>> Predicate { get; }
    }
}
