/*
 * Mutable report data for a control unit: a title, image bytes and a connections table, with a
 * separate flag recording whether the image is filled.
 */
using Desktop.Common.Infrastructure.Commons.Printing;


namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class ControlUnitReportObject : ReportObjectBase
    {
        public string Title { get; set; }
        public byte[] Image { get; set; }
        public PrintableTableGeneric<DqConnectionsRow, DqConnectionsTableHeader> Table { get; set; }
        public bool IsImageFilled { get; set; }
    }
}
