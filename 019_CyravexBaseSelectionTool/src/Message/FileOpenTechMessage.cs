/*
 * File message for opening, with a settable XGraph and solution graph. Both are null until
 * assigned.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.XGraph;

namespace Cyravex.Base.SelectionTool.Message
{
    public class FileOpenTechMessage : FileTechMessage
    {
        public FileOpenTechMessage(object sender) : base(sender)
        {
        }

        public IXGraph NewXGraph { get; set; }
        public ISolutionGraph SolutionGraph { get; set; }
    }
}
