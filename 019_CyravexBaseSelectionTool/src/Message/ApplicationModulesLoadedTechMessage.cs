/*
 * Message with no payload beyond its sender, for the modules-loaded event.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class ApplicationModulesLoadedTechMessage : Messaging.Message
    {
        public ApplicationModulesLoadedTechMessage(object sender) : base(sender)
        {
        }
    }
}
