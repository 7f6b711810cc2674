/*
 * Message with no payload beyond its sender, for the title-changed event.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class ApplicationTitleChangedTechMessage : Messaging.Message
    {
        public ApplicationTitleChangedTechMessage(object sender) : base(sender)
        {
        }
    }
}
