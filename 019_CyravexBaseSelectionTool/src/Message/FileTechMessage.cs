/*
 * Base of the file messages, holding an optional File path set after construction.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class FileTechMessage : Messaging.Message
    {
        public FileTechMessage(object sender) : base(sender)
        {
        }

        public string File { get; set; }
    }
}
