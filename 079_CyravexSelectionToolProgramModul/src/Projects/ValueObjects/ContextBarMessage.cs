/*
 * Message with no payload; SelectedProjectViewModel uses its sender to choose the context menu
 * item.
 */
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Messaging;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ValueObjects
{
    internal class ContextBarMessage : Message
    {
        public ContextBarMessage(object sender) : base(sender)
        {
        }
    }
}
