namespace Cyravex.DesignPatterns
{
    /// <summary>
    /// A subscription provider that also publishes messages to its subscribers.
    /// </summary>
    public interface IPublisherSubscribtionProvider<TMessage> : ISubscribtionProvider<TMessage>
    {
        IEnumerable<Action<TMessage>> Subscribers { get; }

        void Publish(TMessage message);
    }
}
