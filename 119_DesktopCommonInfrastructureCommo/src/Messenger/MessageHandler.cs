using System;

namespace Desktop.Common.Infrastructure.Commons.Messenger
{
    /// <summary>
    /// Represents a MessageHandler that is registered at the Messenger.
    /// Note: This is a private class to the Messenger implementation.
    /// </summary>
    internal sealed class MessageHandler
    {
        private MessageHandler(IMessageClient client, Type type)
        {
            // The client is held weakly so a subscription does not keep it alive. Its id is
            // captured now so matching still works after the client has been collected.
            _reference = new WeakReference(client);
            _guid = client.Id;
            _acceptedType = type;
        }

        public static MessageHandler Create<T>(IMessageClient<T> client) where T : MessageBase
        {
            return new MessageHandler(client, typeof(T));
        }

        private readonly WeakReference _reference;
        private readonly Guid _guid;
        private readonly Type _acceptedType;

        /// <summary>
        /// Check if refrerenced object is dead
        /// </summary>
        /// <returns>true if dead</returns>
        public bool IsTargetNull => !_reference
            .IsAlive; // Client is dead and if it is dead it's really and truly dead. Hence: Make sure you're not responsible for its death... :)

        public bool IsTargetFor<T>()
        {
            // The type must match exactly, so a handler registered for a base message type does
            // not receive derived messages.
            return _acceptedType == typeof(T);
        }

        public bool IsTargetFor<T>(Guid target)
        {
            return IsTargetFor<T>() && _guid == target;
        }

        public void InvokeHandler<T>(Guid sender, T argument) where T : MessageBase
        {
            // The client can be collected after the dead-subscriber sweep. In that case this check
            // skips the call.
            if (_reference.Target is IMessageClient<T> client)
            {
                // Client handle another message, so forwards to target, but without knowledge of the receiving type
                client.HandleMessage(sender, argument);
            }
        }
    }
}
