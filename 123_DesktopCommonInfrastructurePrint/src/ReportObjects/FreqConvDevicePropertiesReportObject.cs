/*
 * Drive report for a frequency converter, adding utilization rows plus braking resistor
 * suitability and catalog data. Only utilization joins the filled check; the braking resistor
 * catalog has its own flag.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class FreqConvDevicePropertiesReportObject : DrivesReportObject
    {
        public DataRowList<UtilizationDataRow> Utilization { get; set; }
        public DataRowList<UtilizationDataRow> BreakingResistorSuitability { get; set; }
        public CatalogData BreakingResistorCatalogData { get; set; }
        public override bool IsFilled => base.IsFilled && Utilization is not null;
        public bool BreakingResistorCatalogDataIsFilled => BreakingResistorCatalogData is not null;
    }
}
