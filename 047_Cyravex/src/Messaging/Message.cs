namespace Cyravex.Messaging
{
    /// <summary>
    /// Base of the messages sent through a messenger; records who sent it.
    /// </summary>
    public abstract class Message : IMessage
    {
        protected Message(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
