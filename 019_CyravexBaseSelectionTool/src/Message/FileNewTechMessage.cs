/*
 * File message for creating a new file. The name, new-project flag and transaction flag are set
 * after construction.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class FileNewTechMessage : FileTechMessage
    {
        public FileNewTechMessage(object sender) : base(sender)
        {
        }

        public string FileName { get; set; }
        public bool InclusiveNewProject { get; set; }
        public bool InTransaction { get; set; }
    }
}
