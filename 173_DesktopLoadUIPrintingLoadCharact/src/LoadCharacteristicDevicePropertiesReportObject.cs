/*
 * Holds the gathered load characteristic data for printing. Beyond the base checks, it counts as
 * filled only when both the input parameter table and the further load points table are set, while
 * a null ChartData does not block it.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Load.UI.PrintingNewGen.ProxyClasses;

namespace Desktop.Load.UI.Printing.LoadCharacteristic
{
    public class LoadCharacteristicDevicePropertiesReportObject : ReportObject
    {
        public ChartData ChartData { get; set; }
        public PrintableTable<ParameterRow> InputParametersTable { get; set; }
        public PrintableTable<FurtherLoadRow> FurtherLoadPointsTable { get; set; }

        public override bool IsFilled
        {
            get
            {
                return base.IsFilled && InputParametersTable != null && FurtherLoadPointsTable != null;
            }
        }
    }
}
