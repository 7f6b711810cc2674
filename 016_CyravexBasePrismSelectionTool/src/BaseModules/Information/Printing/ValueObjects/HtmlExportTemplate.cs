// The print data of the "HtmlExportTemplate" report: the information topics' pages (written from TopicPrintProvider).
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    /// <summary>The topic pages of a product information report, in their order.</summary>
    public class HtmlExportTemplate : PrintObjectWithSiemensHeader
    {
        public List<HtmlToPdfPage> RtfPages { get; set; } = new List<HtmlToPdfPage>();
    }

    /// <summary>One topic page: its rich-text content.</summary>
    public class HtmlToPdfPage
    {
        public string Content { get; set; }
    }
}
