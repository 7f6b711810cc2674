namespace Cyravex.DesignPatterns
{
    /// <summary>
    /// Defines something that can publish an instance of a type <see cref="TMessage" /> to its
    /// subscribers.
    /// </summary>
    /// <typeparam name="TMessage"></typeparam>
    public interface IPublisher<in TMessage>
    {
        /// <summary>Publishes an instance of <see cref="TMessage" /> to its subscribers.</summary>
        /// <param name="message">The message.</param>
        void Publish(TMessage message);
    }

    /// <summary>
    /// Non-generic publisher whose message type is chosen per call instead of per instance.
    /// </summary>
    public interface IPublisher
    {
        /// <summary>Publishes an instance of <see cref="TMessage" /> to its subscribers.</summary>
        /// <param name="message">The message.</param>
        void Publish<TMessage>(TMessage message);
    }
}
