using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.DesignPatterns
{
    /// <summary>
    /// Represents a publisher and subscribtion provider.
    /// </summary>
    public class PublisherSubscribtionProvider<TMessage>
        : IPublisherSubscribtionProvider<TMessage>
    {
        /// <summary>
        /// Gets the lazy instantiated internal list of subscribers.
        /// </summary>
        private IList<Subscription> _subscribers;
        /// <summary>
        /// The list is created on first access, so a provider with no subscribers allocates
        /// nothing.
        /// </summary>
        private IList<Subscription> InternalSubscribers => _subscribers ?? (_subscribers = new List<Subscription>());

        /// <summary>
        /// Sends the specified message to it's subscribed listeners.
        /// </summary>
        /// <param name="message"><see cref="T:TMessage" /> instance.</param>
        public void Publish(TMessage message)
        {
            // Every Subscription stores typeof(TMessage) as its Type, so this comparison matches
            // all subscribers of this provider.
            var messageType = typeof(TMessage);
            // ToList takes a snapshot first, so a handler may subscribe or unsubscribe during
            // Publish without breaking the enumeration.
            foreach (var action in InternalSubscribers.Where(s => s.Type == messageType && (s.Filter == null || s.Filter(message))).Select(s => s.Action).ToList())
            {
                // Handlers run synchronously in subscription order. An exception from one handler
                // stops delivery to the handlers after it.
                action.Invoke(message);
            }
        }

        /// <summary>
        /// Subscribes the specified action to handle given messages.
        /// </summary>
        /// <param name="action">The action to trigger on new message.</param>
        public void Subscribe(Action<TMessage> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            // Delegates compare equal when they have the same target and method, so subscribing
            // the same method on the same instance twice throws.
            if (InternalSubscribers.Any((Subscription s) => (s.Action == action)))
                throw new ArgumentException("subscribtion exists");

            InternalSubscribers.Add(new Subscription { Action = action, Type = typeof(TMessage) });
        }

        /// <summary>
        /// Subscribes the specified action to handle given messages.
        /// </summary>
        /// <param name="action">The action to trigger on new message.</param>
        /// <param name="filter">The filter to evaluate messages.</param>
        public void Subscribe(Action<TMessage> action, Predicate<TMessage> filter)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            // The uniqueness check looks only at the action, so the same action cannot be
            // registered again with a different filter.
            if (InternalSubscribers.Any((Subscription s) => (s.Action == action)))
                throw new ArgumentException("subscribtion exists");

            InternalSubscribers.Add(new Subscription { Action = action, Filter = filter, Type = typeof(TMessage) });
        }

        /// <summary>
        /// Gets the subscribers listening to messages.
        /// </summary>
        public IEnumerable<Action<TMessage>> Subscribers => InternalSubscribers.Select(s => s.Action);

        /// <summary>
        /// Unsubscribes the specified action from distributing messages.
        /// </summary>
        /// <param name="action">The action to distribute messages.</param>
        public void Unsubscribe(Action<TMessage> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            // ToList takes a snapshot first, because removing items while enumerating the list
            // directly would throw.
            foreach (var subscribtion in InternalSubscribers.Where(s => s.Action == action).ToList())
                InternalSubscribers.Remove(subscribtion);
        }

        private class Subscription
        {
            public Action<TMessage> Action { get; set; }
            public Predicate<TMessage> Filter { get; set; }
            public Type Type { get; set; }
        }
    }
}
