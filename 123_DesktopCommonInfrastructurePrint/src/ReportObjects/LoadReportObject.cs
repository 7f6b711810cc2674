/*
 * Defines the load cycle modes and the common load report, which adds a chart and a load cycle
 * table. The report is filled once the common fields, the table and the chart are all set.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public enum LoadCycleMode
    {
        Normal,
        Import,
        ConstantLoad
    }
    public class LoadReportObject : ReportObject, ILoadReportObject
    {
        public ChartData ChartData { get; set; }
        public PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader> TableData { get; set; }

        public override bool IsFilled => base.IsFilled && TableData is not null && OverallState is not null && ChartData is not null;
    }
}
