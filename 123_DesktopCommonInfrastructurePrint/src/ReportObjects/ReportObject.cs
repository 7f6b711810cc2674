/*
 * Common report base with init-only shared sections. Being filled requires general labels, overall
 * state and special product properties. Derived types override IsFilled to add their own checks.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class ReportObject : IReportObject
    {
        public virtual bool IsFilled => GeneralLabels != null && OverallState != null && SpecialProductProperties != null;
        public DeviceStatusMessagesData DeviceStatusMessages { get; init; }
        public GeneralLabelsData GeneralLabels { get; init; }
        public TableData SpecialProductProperties { get; init; }
        public OverallState OverallState { get; init; }
    }
}
