/*
 * File message for closing; it adds nothing to the inherited File path.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class FileCloseTechMessage : FileTechMessage
    {
        public FileCloseTechMessage(object sender) : base(sender)
        {
        }
    }
}
