using Cyravex.Collections.Specialized;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using System;

namespace Cyravex.State
{
    /// <summary>
    /// Defines a Transition that is connected to <see cref="ITransition{TTrigger}.Predicate"/> used to match the trigger.
    /// </summary>
    /// <remarks>
    /// This interface is used by the <see cref="IStateMachine"/> to handle the <see cref="ITransition"/>, 
    /// therefor converting the different <see cref="ITransition"/> into one instance type which is not reccomended to do, 
    /// this is because the only way to convert it is to convert to a general predicate that returns "true" if the match is successfull otherwise "false". 
    /// This means e.g. a modification of the <see cref="IState"/> is not possible.
    /// </remarks>
    public interface ITransition : ITransitionBase
    {
        /// <summary>
        /// Gets predicate included by the transition to match the trigger.
        /// </summary>
        NormalizedPredicate Trigger { get; }


        /// <summary>
        /// Gets the type of the trigger the predicate matches.
        /// </summary>
        /// <remarks>
        /// This is important as it defines the trigger type for the <see cref="ITransition.Trigger"/>.
        /// This is especially important for the representation of the <see cref="ITransition{TTrigger}"/> a generic <see cref="ITransition"/> value, 
        /// as it's the only way to restore the type to really validate and invoke the <see cref="ITransition{TTrigger}.Predicate"/>.
        /// </remarks>
        Type TriggerType { get; }
    }
}
