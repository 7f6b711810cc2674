/*
 * Groups a content object with an identifiable business context and a localized description
 * string.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Printing;

public class PrintContent
{
    public Identifiable BusinessContext { get; set; }
    public object Content { get; set; }
    public string LocalizedPrintDescription { get; set; }
}
