/*
 * Combines the four section print objects and a WLAN header into one root object for printing, and
 * inherits further header fields from its base class.
 */
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects
{
    public class WlanPrintObject : PrintObjectWithSiemensHeader
    {
        public BuildClientsPrintObject BuildClientsPrintObject { get; set; }
        public ResultPrintObject ResultPrintObject { get; set; }
        public StretchPrintObject StretchPrintObject { get; set; }
        public SummaryPrintObject SummaryPrintObject { get; set; }
        public string WlanHeader { get; set; }
    }
}
