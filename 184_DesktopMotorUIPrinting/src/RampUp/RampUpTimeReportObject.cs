/*
 * Report payload for the ramp-up print: the base report object plus a calculation detail table and
 * a chart list, both set to empty lists at construction.
 */
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Motor.UI.Printing.RampUp
{
    public class RampUpTimeReportObject : ReportObject
    {
        public DataRowList<RampUpTimeDataRow> CalculationDetails { get; set; }
        public DataRowList<RampUpTimeChart> ChartList { get; set; }

        public RampUpTimeReportObject()
        {
            CalculationDetails = new DataRowList<RampUpTimeDataRow>();
            ChartList = new DataRowList<RampUpTimeChart>();
        }
    }
}
