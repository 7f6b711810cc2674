/*
 * Drive report for a line module that adds utilization rows. Its filled check replaces the
 * inherited chain and does not require general labels, special product properties or operating
 * conditions.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class LineModuleDevicePropertiesReportObject : DrivesReportObject
    {
        public DataRowList<UtilizationDataRow> Utilization { get; set; }

        public override bool IsFilled =>
            TypeDescription is not null && ArticleNumbers is not null && Utilization is not null &&
            OverallState is not null && DetailsAndOptions is not null && CatalogData is not null;
    }
}
