/*
 * Extends the motor report object with a gearbox utilization table, and counts the report as
 * filled only when the base data and that table are both set.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Motor.UI.Printing.DevicePropertiesReportObject;

public class GearMotorDevicePropertiesReportObject : MotorDevicePropertiesReportObject
{
    public DataRowList<UtilizationDataRow>? GearboxUtilization { get; set; }
    public override bool IsFilled => base.IsFilled && GearboxUtilization != null;
}
