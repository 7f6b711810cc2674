using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// A base message class used to <see cref="PluginMessageBuilder"/>.
    /// </summary>
    [PublicAPI]
    public abstract class Message
    {
        /// <summary>
        /// The context the message is shown in
        /// </summary>
        public abstract string Context { get; }

        /// <summary>
        /// The describing text of the message. Might contain additional information or hints
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// The <see cref="MessageTypes"/>.
        /// </summary>
        public abstract MessageTypes MessageType { get; }

        /// <summary>
        /// The message text
        /// </summary>
        public abstract string Text { get; }

        /// <summary>
        /// The possible solution the user can implement to solve the problem described by the message. Mostly
        /// shortened version of the <see cref="Description"/> with concrete actions to be taken.
        /// </summary>
        public abstract string Solution { get; }
    }
}
