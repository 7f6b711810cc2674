/*
 * Message with no payload beyond its sender, for the application-loaded event.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class ApplicationLoadedTechMessage : Messaging.Message
    {
        public ApplicationLoadedTechMessage(object sender) : base(sender)
        {
        }
    }
}
