using System;

namespace Cyravex.DesignPatterns
{
    /// <summary>
    /// Defines something that subscribes to an <see cref="IPublisher{TMessage}" /> and supports
    /// asynchronous handling.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IAsynchronousSubscriber<out T>
    {
        /// <summary>
        /// Manages the notification of the publisher and allows asynchronous use of the transmitted
        /// data is possible.
        /// </summary>
        void OnPublisherNotification(Action<object, T> publisherCallback);
    }
}
