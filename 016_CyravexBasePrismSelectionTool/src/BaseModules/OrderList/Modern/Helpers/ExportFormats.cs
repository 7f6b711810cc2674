/*
 * Names the export formats of the modern order list as string constants. Values mix upper-case
 * tokens such as PDF and CSV with PascalCase ones, so callers should use the constants rather than
 * retype names.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
    public static class ExportFormats
    {
        public const string Pdf = "PDF";
        public const string IndustryMall = "IndustryMall";
        public const string Export = "Export";
        public const string Documentation = "Documentation";
        public const string IndustryConfiguration = "IndustryConfiguration";
        public const string Csv = "CSV";
        public const string Cax = "CAX";
        public const string Excel = "EXCEL";
        /// <summary>
        /// Hierarchical Excel is a separate format with a hyphenated value, distinct from EXCEL.
        /// </summary>
        public const string ExcelHierarchical = "EXCEL-HIERARCHICAL";
        public const string SpecificationTexts = "SpecificationTexts";
        public const string SlotList = "SlotList";
        public const string Mail = "Mail";
        public const string MailTia = "MailTia";
        public const string MailCsv = "MailCsv";
        public const string Eeo = "EEO";
        public const string DriveTrains = "DriveTrains";
    }
}
