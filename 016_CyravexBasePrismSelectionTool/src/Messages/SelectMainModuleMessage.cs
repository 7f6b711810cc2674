/*
 * Message that carries only its sender and requests that the main module be selected.
 */
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Messages
{
    public class SelectMainModuleMessage : Message
    {
        public SelectMainModuleMessage(object sender) : base(sender)
        {
        }
    }
}
