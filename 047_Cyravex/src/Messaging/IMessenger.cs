using Cyravex.DesignPatterns;

namespace Cyravex.Messaging
{
    /// <summary>
    /// Delivers published messages to the subscribers of their type.
    /// </summary>
    public interface IMessenger : ISubscribtionProvider
    {
        void Publish<TMessage>(TMessage message);
    }
}
