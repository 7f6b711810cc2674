/*
 * Report data for a DC link: its table, the power calculation method as a byte, a nested line
 * module report and the status messages of all devices. Being filled additionally requires the
 * table.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.DcLinkProxyClasses;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public sealed class DcLinkReportObject : ReportObjectBase
    {
        public DcLinkTableData TableData { get; init; }
        public byte PowerCalculationMethod { get; init; }
        public override bool IsFilled => base.IsFilled && TableData != null;
        public LineModuleDevicePropertiesReportObject LineModuleReportObject { get; init; }
        public DeviceStatusMessagesData AllDeviceStatusMessages { get; init; }
    }
}
