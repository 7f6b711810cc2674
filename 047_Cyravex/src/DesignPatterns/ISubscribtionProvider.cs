using System;

namespace Cyravex.DesignPatterns
{
    /// <summary>
    /// Defines something that can be subscribed or unsubscribed by an subscriber of type <see
    /// cref="TMessage" /> .
    /// </summary>
    /// <typeparam name="TMessage"></typeparam>
    public interface ISubscribtionProvider<out TMessage>
    {
        /// <summary>
        /// Subscribes a handler for every message of the provider's type.
        /// </summary>
        void Subscribe(Action<TMessage> action);

        /// <summary>
        /// Subscribes a handler that only receives messages passing the filter.
        /// </summary>
        void Subscribe(Action<TMessage> action, Predicate<TMessage> filter);

        void Unsubscribe(Action<TMessage> action);
    }

    /// <summary>
    /// Non-generic provider; the message type is fixed per call, so unsubscribe must use the same
    /// type argument.
    /// </summary>
    public interface ISubscribtionProvider
    {
        void Subscribe<TMessage>(Action<TMessage> action);

        void Subscribe<TMessage>(Action<TMessage> action, Predicate<TMessage> filter);

        void Unsubscribe<TMessage>(Action<TMessage> action);
    }
}
