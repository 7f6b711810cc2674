/*
 * Report data for a motor module: article numbers, details and options, catalog data, type
 * description, utilization rows and a product image. Unlike the drive report it has no operating
 * conditions. The image is the only section left out of the filled check.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class MotorModuleDevicePropertiesReportObject : ReportObject
    {
        public TableData ArticleNumbers { get; set; }
        public DetailsAndOptionsData DetailsAndOptions { get; set; }
        public CatalogData CatalogData { get; set; }
        public TypeDescriptionData TypeDescription { get; set; }
        public DataRowList<UtilizationDataRow> Utilization { get; set; }
        public byte[] ProductImage { get; set; }
        public override bool IsFilled =>
            base.IsFilled && TypeDescription is not null && ArticleNumbers is not null && DetailsAndOptions is not null && CatalogData is not null && Utilization is not null;
    }
}
