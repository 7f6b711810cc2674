/*
 * Same members and filled rule as ReportObject, but as a separate class. The overview, mechanics,
 * spindle, control unit, DC link and common overview reports derive from this one instead.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class ReportObjectBase : IReportObject
    {
        public virtual bool IsFilled => GeneralLabels is not null && OverallState is not null && SpecialProductProperties is not null;
        public DeviceStatusMessagesData DeviceStatusMessages { get; init; }
        public GeneralLabelsData GeneralLabels { get; init; }
        public TableData SpecialProductProperties { get; init; }
        public OverallState OverallState { get; init; }
    }
}
