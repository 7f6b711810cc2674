/*
 * Mutable pair of a print mode and a root identifiable.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Message
{
    public class PrintMessageAdditionalInformation
    {
        public PrintMode Mode { get; set; }
        public Identifiable Root { get; set; }
    }
}
