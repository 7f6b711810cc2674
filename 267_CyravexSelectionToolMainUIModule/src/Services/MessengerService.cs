// The program's messenger (Cyravex.Messaging.IMessenger) over Prism's event aggregator, written from its callers.
using Cyravex.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;

namespace Cyravex.SelectionTool.MainUIModule
{
    /// <summary>Each message type travels as its own Prism event; subscribers are held strongly and called on the publishing thread.</summary>
    public class MessengerService : IMessenger
    {
        private readonly IEventAggregator _eventAggregator;

        public MessengerService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void Publish<TMessage>(TMessage message) => _eventAggregator.GetEvent<PubSubEvent<TMessage>>().Publish(message);

        public void Subscribe<TMessage>(Action<TMessage> action) => Subscribe(action, null);

        public void Subscribe<TMessage>(Action<TMessage> action, Predicate<TMessage> filter) =>
            _eventAggregator.GetEvent<PubSubEvent<TMessage>>().Subscribe(action, ThreadOption.PublisherThread, true, filter);

        public void Unsubscribe<TMessage>(Action<TMessage> action) => _eventAggregator.GetEvent<PubSubEvent<TMessage>>().Unsubscribe(action);
    }
}
