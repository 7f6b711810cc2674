/*
 * A transition whose predicate is tested on demand. FireTrigger runs the inherited Trigger against
 * a value and raises EventTriggered, passing itself, only when the value matches and a handler is
 * attached.
 */
using System;
using System.Linq.Expressions;

namespace Cyravex.State
{
    public class EventBasedTransition<TTrigger> : Transition<TTrigger>, IEventBasedTransition
    {
        public EventBasedTransition(IState source, IState target, Expression<Predicate<TTrigger>> predicate) : base(source, target, predicate)
        {
        }

        public event Action<ITransitionBase> EventTriggered;

        public override object Clone()
        {
            EventBasedTransition<TTrigger> clone = new EventBasedTransition<TTrigger>(Source, Target, Trigger.DeepClone(false) as Expression<Predicate<TTrigger>>);
            CopyPropertiesTo(clone);
            return clone;
        }

        public void FireTrigger(TTrigger trigger)
        {
            // The predicate is evaluated before the handler check, so it runs even when nothing
            // listens.
            if (Trigger.Execute(trigger) && null != EventTriggered)
            {
                EventTriggered(this);
            }
        }
    }
}
