/*
 * Spindle report data: mechanics data and its state plus load points split into left and right
 * column tables. The filled check is the base one.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class SpindleReportObject : ReportObjectBase
    {
        public MechanicsData MechanicsData { get; init; }
        public PrintableTable<LoadPointRow> LeftColumnLoadPoints { get; init; }
        public PrintableTable<LoadPointRow> RightColumnLoadPoints { get; init; }
        public OverallState MechanicsState { get; init; }
    }
}
