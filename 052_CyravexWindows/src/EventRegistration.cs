/*
 * Keeps an event, a delegate and the object that raises the event, so the handler can be removed
 * later through reflection. Event and EventHandler can only be set from outside, so both must be
 * assigned before UnregistHandler, which throws Exception if any of the three is missing.
 */
using System;
using System.Reflection;

namespace Cyravex.Windows
{
    public class EventRegistration<T>
    {
        public EventRegistration(T eventOwner)
        {
            EventOwner = eventOwner;
        }


        public EventInfo Event {private get; set; }

        public Delegate EventHandler {private get; set; }

        public T EventOwner { get; }


        public void UnregistHandler()
        {
            if (default(EventInfo) == Event)
            {
                throw new Exception("property 'Event' is not set");
            }

            if (EventOwner == null)
            {
                throw new Exception("property 'EventOwner' is not set");
            }

            if (EventHandler == null)
            {
                throw new Exception("property 'EventHandler' is not set");
            }

            Event.RemoveEventHandler(EventOwner, EventHandler);
        }
    }
}
