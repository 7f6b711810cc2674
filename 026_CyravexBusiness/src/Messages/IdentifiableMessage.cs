/*
 * Base message carrying a sequence of identifiables; the single-item constructor wraps its
 * argument in a one-element array.
 */
using Cyravex.Messaging;

namespace Cyravex.Business.Messages
{
    /// <summary>
    /// Tells that identified objects changed (base of the created/removed messages).
    /// </summary>
    public class IdentifiableMessage : Message
    {
        public IdentifiableMessage(object sender, IIdentifiable<string> identifiable)
            : this(sender, new[] { identifiable })
        {
        }

        public IdentifiableMessage(object sender, IEnumerable<IIdentifiable<string>> identifiables)
            : base(sender)
        {
            // Only a null sequence is rejected; a single null identifiable still becomes an array
            // holding null.
            Identifiables = identifiables ?? throw new ArgumentNullException(nameof(identifiables));
        }

        public IEnumerable<IIdentifiable<string>> Identifiables { get; }
    }
}
