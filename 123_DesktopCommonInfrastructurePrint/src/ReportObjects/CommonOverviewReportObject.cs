/*
 * Report data for a common overview: an axes information table with typed rows and header.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class CommonOverviewReportObject : ReportObjectBase
    {
        public PrintableTableGeneric<CommonOverviewRow, CommonOverviewTableHeader> AxesInformationData { get; init; }
    }
}
