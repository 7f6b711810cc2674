/*
 * Load reports add a settable chart and a load cycle table with typed rows and header.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces
{
    public interface ILoadReportObject : IReportObject
    {
        ChartData ChartData { get; set; }
        PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader> TableData { get; set; }
    }
}
