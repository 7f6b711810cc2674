/*
 * Load report that adds optional and constant-load parameter tables and mechanics data. It is
 * filled only when both tables are set on top of the load checks.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class ConstantLoadDevicePropertiesReportObject : LoadReportObject
    {
        public PrintableTable<ParameterRow> OptionalValues { get; init; }
        public PrintableTable<ParameterRow> ConstantLoadValues { get; init; }
        public MechanicsData MechanicsData { get; init; }
        public override bool IsFilled => base.IsFilled && OptionalValues != null && ConstantLoadValues != null;
    }
}
