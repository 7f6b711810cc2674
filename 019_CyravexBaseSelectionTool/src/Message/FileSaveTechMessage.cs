/*
 * File message for saving; IsAutoSave is false unless set.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class FileSaveTechMessage : FileTechMessage
    {
        public FileSaveTechMessage(object sender) : base(sender)
        {
        }

        public bool IsAutoSave { get; set; }
    }
}
