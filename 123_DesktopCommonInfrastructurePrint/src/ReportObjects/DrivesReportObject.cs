/*
 * Shared report data for drive devices: article numbers, details and options, operating
 * conditions, catalog data, type description and a product image. The report is filled only when
 * the common checks pass and every one of these sections is set. The product image is not part of
 * that check, so it may stay null.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public class DrivesReportObject : ReportObject, IDrivesReportObject
    {
        public TableData ArticleNumbers { get; set; }
        public DetailsAndOptionsData DetailsAndOptions { get; set; }
        public TableData OperatingConditions { get; set; }
        public CatalogData CatalogData { get; set; }
        public TypeDescriptionData TypeDescription { get; set; }
        public byte[] ProductImage { get; set; }

        public override bool IsFilled =>
            base.IsFilled && TypeDescription is not null && ArticleNumbers is not null &&
            OperatingConditions is not null && OverallState is not null && DetailsAndOptions is not null && CatalogData is not null;
    }
}
