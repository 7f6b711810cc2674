namespace Cyravex.Messaging
{
    /// <summary>
    /// Defines something which represents a message wrapper with a sender.
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Gets the sender of this message.
        /// </summary>
        object Sender { get; }
    }
}
