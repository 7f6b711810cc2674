/*
 * Routes typed messages to subscribed clients, either to every subscriber of the message type or
 * to one client chosen by its Id. Clients are held only through weak references, so a collected
 * client drops out. Dead handlers are removed at the start of each Broadcast and Send. Handlers
 * match the exact generic message type, not base types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.Commons.Messenger
{
    /// <summary>
    /// Implementation of IMessenger
    /// </summary>
    public class Messenger : IMessenger
    {
        private readonly List<MessageHandler> _subscribers;

        public Guid MessengerId { get; }

        public Messenger()
        {
            _subscribers = new List<MessageHandler>();
            MessengerId = Guid.Empty;
        }

        private void ClearDeadSubscribers()
        {
            // ToArray takes a snapshot before removing, because removing from the list while
            // enumerating the query would throw.
            var deadSubscribers = _subscribers.Where(s => s.IsTargetNull).ToArray();
            foreach (var deadSubscriber in deadSubscribers)
            {
                _subscribers.Remove(deadSubscriber);
            }
        }

        private IEnumerable<MessageHandler> FindHandlers<T>(Guid? filter = null)
        {
            // The type match is exact and uses T as inferred at the call site. A message broadcast
            // under its base type therefore reaches only subscribers of that base type, not
            // subscribers of the derived type.
            return filter.HasValue ? _subscribers.Where(s => s.IsTargetFor<T>(filter.Value)).ToArray() : _subscribers.Where(s => s.IsTargetFor<T>()).ToArray();
        }

        public void Subscribe<T>(IMessageClient<T> subscriber) where T : MessageBase
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }

            // There is no duplicate check. Subscribing the same client twice adds two handlers,
            // and the client then gets each matching message twice.
            _subscribers.Add(MessageHandler.Create(subscriber));
        }

        public void UnSubscribe<T>(IMessageClient<T> subscriber) where T : MessageBase
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }

            // Removes every handler for this client Id and message type T, including duplicates.
            // Handlers for the same client under other message types stay.
            var removedSubscribers = _subscribers.Where(s => s.IsTargetFor<T>(subscriber.Id)).ToArray();

            foreach (var removedSubscriber in removedSubscribers)
            {
                _subscribers.Remove(removedSubscriber);
            }
        }

        public void Broadcast<T>(Guid sender, T messagePayload) where T : MessageBase
        {
            ClearDeadSubscribers();

            if (messagePayload == null)
            {
                throw new ArgumentNullException(nameof(messagePayload));
            }

            var handlers = FindHandlers<T>();
            foreach (var subscriber in handlers)
            {
                subscriber.InvokeHandler(sender, messagePayload);
            }
        }

        public void Send<T>(Guid sender, Guid target, T messagePayload) where T : MessageBase
        {
            ClearDeadSubscribers();

            if (messagePayload == null)
            {
                throw new ArgumentNullException(nameof(messagePayload));
            }

            if (target == Guid.Empty)
            {
                throw new InvalidOperationException("Target GUID can't be empty");
            }

            var handlers = FindHandlers<T>(target);
            foreach (var subscriber in handlers)
            {
                subscriber.InvokeHandler(sender, messagePayload);
            }
        }
    }
}
