/*
 * Message with only its sender; unlike the file messages, it carries no File path.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class FileOpenCancelledTechMessage : Messaging.Message
    {
        public FileOpenCancelledTechMessage(object sender) : base(sender)
        {
        }
    }
}
