/*
 * Transition with an EventTriggered event carrying an ITransitionBase argument.
 */
using System;

namespace Cyravex.State
{
    public interface IEventBasedTransition : ITransitionBase
    {
        event Action<ITransitionBase> EventTriggered;
    }
}
