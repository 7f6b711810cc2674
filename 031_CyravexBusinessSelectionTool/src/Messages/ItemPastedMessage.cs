/*
 * A paste message whose payload is either one key-value container or any sequence of string-keyed
 * identifiables; both go to the shared identifiable message base.
 */
using System.Collections.Generic;
using Cyravex.Business.Messages;

namespace Cyravex.Business.SelectionTool.Messages
{
    public class ItemPastedMessage : IdentifiableMessage
    {
        public ItemPastedMessage(object sender, IdentifiableKeyValueContainer<string, string, object> identifiable) : base(sender,
            identifiable)
        {
        }

        public ItemPastedMessage(object sender, IEnumerable<IIdentifiable<string>> identifiables) : base(sender,
            identifiables)
        {
        }
    }
}
