/*
 * Members every report object exposes: overall state, general labels, special product properties
 * and status messages, all init-only, plus a computed filled flag.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces
{
    public interface IReportObject
    {
        OverallState OverallState { get; init; }
        GeneralLabelsData GeneralLabels { get; init; }
        TableData SpecialProductProperties { get; init; }
        DeviceStatusMessagesData DeviceStatusMessages { get; init; }
        bool IsFilled { get; }
    }
}
