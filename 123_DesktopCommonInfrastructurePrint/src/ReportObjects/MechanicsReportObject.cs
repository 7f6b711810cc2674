/*
 * Report data for mechanics: mechanics data with its own state, kept apart from the overall state.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class MechanicsReportObject : ReportObjectBase
    {
        public MechanicsData MechanicsData { get; init; }
        public OverallState MechanicsState { get; init; }
    }
}
