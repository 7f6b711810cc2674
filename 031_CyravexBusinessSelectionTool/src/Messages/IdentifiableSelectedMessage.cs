/*
 * The base for selection messages. It stores one string-keyed identifiable, or a sequence of them,
 * in the inherited Identifiables list, which subclasses read back as typed properties.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Cyravex.Business.Messages;

namespace Cyravex.Business.SelectionTool.Messages
{
    [DebuggerDisplay("Identifiables={" + nameof(Identifiables) + "}")]
    public class IdentifiableSelectedMessage : IdentifiableMessage
    {
        public IdentifiableSelectedMessage(object sender, IIdentifiable<string> identifiable) : base(sender,
            identifiable)
        {
        }

        public IdentifiableSelectedMessage(object sender, IEnumerable<IIdentifiable<string>> identifiables) : base(
            sender, identifiables)
        {
        }
    }
}
