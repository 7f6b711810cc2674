/*
 * Load report for a load cycle device with a mode, mechanics data and two parameter tables. Of
 * these, only the optional values table joins the filled check.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public sealed class LoadCycleDevicePropertiesReportObject : LoadReportObject
    {
        public int Mode { get; init; }
        public MechanicsData MechanicsData { get; init; }
        public PrintableTable<ParameterRow> OptionalValues { get; set; }
        public PrintableTable<ParameterRow> ConstantLoadValues { get; set; }

        public override bool IsFilled => base.IsFilled && OptionalValues != null;
    }
}
