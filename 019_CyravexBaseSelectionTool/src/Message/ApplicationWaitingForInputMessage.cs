/*
 * Message with no payload beyond its sender, for the waiting-for-input event.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class ApplicationWaitingForInputMessage : Messaging.Message
    {
        public ApplicationWaitingForInputMessage(object sender) : base(sender)
        {
        }
    }
}
