/*
 * Settable drive sections shared by drive reports, on top of the common report members;
 * DrivesReportObject implements it.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces
{
    public interface IDrivesReportObject : IReportObject
    {
        CatalogData CatalogData { get; set; }
        TableData ArticleNumbers { get; set; }
        DetailsAndOptionsData DetailsAndOptions { get; set; }
        TableData OperatingConditions { get; set; }
        TypeDescriptionData TypeDescription { get; set; }
    }
}
