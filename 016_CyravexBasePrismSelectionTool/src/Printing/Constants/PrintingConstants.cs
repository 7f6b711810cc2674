/*
 * Names printing and export parts by string key: report sections, data sets and templates. It also
 * holds the image quality and resolution values and, under TextId, text resource identifiers for
 * bookmarks and default names. Being constants, the values are compiled into the code that uses
 * them. Some values differ from their identifier names, so anything that looks up by string must
 * use the value, not the name.
 */
namespace Cyravex.Base.Prism.SelectionTool.Printing.Constants
{
    public static class PrintingConstants
    {
        public const float ImageQuality = 1f;

        public const int ImageResolution = 250;

        public const string OrderList = "OrderList";

        public const string GraphicPrint = "GraphicPrint";

        public const string PotentialDistribution = "PotentialDistribution";

        public const string SlotList = "SlotList";

        public const string PinAssignment = "PinAssignment";

        public const string GraphicDetails = "GraphicDetails";

        public const string Limits = "Limits";

        public const string LimitsDetails = "LimitsDetails";

        public const string IpcOverview = "IpcOverview";

        public const string DeviceProperties = "DeviceProperties";

        public const string ProjectProperties = "ProjectProperties";

        public const string SolutionProperties = "SolutionProperties";

        public const string ArticleCatalog = "ArticleCatalog";

        public const string InformationTopic = "InformationTopic";

        /// <summary>
        /// Used for any kind of export.
        /// </summary>
        public const string HtmlExportTemplate = "HtmlExportTemplate";

        /// <summary>
        /// The value is "TitlePageTemplate", not the identifier name.
        /// </summary>
        public const string TitleTemplate = "TitlePageTemplate";

        public const string MotionControlDetailsPopup = "MotionControlDetailsPopup";

        public const string PerformanceCharacteristicsDetailsPopup = "PerformanceCharacteristicsDetailsPopup";

        /// <summary>
        /// From here on most values end in Data and often pair with a section key above, for
        /// example SlotList and SlotListData.
        /// </summary>
        public const string PotentialsData = "PotentialsData";

        public const string ProjectPropertiesData = "ProjectPropertiesData";

        public const string SolutionPropertiesData = "SolutionPropertiesData";

        public const string DevicePropertiesData = "DevicePropertiesData";

        public const string SlotListData = "SlotListData";

        public const string PinAssignmentData = "PinAssignmentData";

        public const string DeviceGraphicsData = "DeviceGraphicsData";

        public const string DetailedDeviceGraphicsData = "DetailedDeviceGraphicsData";

        public const string LimitsData = "LimitsData";

        public const string DetailsLimitsData = "DetailsLimitsData";

        public const string IpcCatalog = "IpcCatalog";

        public const string SummarizedOrderListPriceData = "SummarizedOrderListPriceData";

        public const string SummarizedOrderListData = "SummarizedOrderListData";

        public const string OrderListPriceData = "OrderListPriceData";

        public const string CompareData = "CompareData";

        public const string DisclaimerPrintData = "DisclaimerPrintData";

        public const string Sustainability = "Sustainability";

        /// <summary>
        /// The value is "LogoData", not the identifier name.
        /// </summary>
        public const string LogoPrintData = "LogoData";

        public const string WlanDistanceCalculatorData = "WlanDistanceCalculatorData";

        public const string IpcConfiguratorData = "IpcConfiguratorData";

        /// <summary>
        /// HierarchicalOrderList and HierarchicalOrderListPrice hold the same string, so any lookup
        /// keyed by value treats them as one entry.
        /// </summary>
        public const string HierarchicalOrderList = "HierarchicalOrderListPrice";

        public const string HierarchicalOrderListPrice = "HierarchicalOrderListPrice";

        public const string TitlePrintDataName = "TitlePrintData";

        public const string MotionControlDetailsPopupData = "MotionControlDetailsPopupData";

        public const string IndexData = "IndexData";

        public const string SiemensLogoName = "Siemens-Logo";

        /// <summary>
        /// These are resource identifiers passed to text lookup, not display text; several are
        /// dotted keys.
        /// </summary>
        public struct TextId
        {
            public const string CartBookmark = "Cart";

            public const string DisclaimerBookmark = "Ipt.App.Information.WarrantyAndLiability.Header";

            public const string IpcConfigurator = "IpcConfigurator.IpcConfigurator";

            /// <summary>
            /// Same string as the outer PinAssignment constant, but declared separately here as a
            /// text identifier.
            /// </summary>
            public const string PinAssignment = "PinAssignment";

            public const string TitleBookmark = "PDF.EXP.Pdftitle";

            public const string TitleDefaultName = "APP.Name";

            public const string ComparisonTableRowNameHeader = "ArticleComparer.Properties";

            public const string DefaultPdfFileName = "PrintDialog.Title.Xps";

            /// <summary>
            /// The text resource identifier for the default IWLAN_Distance Calculator file name.
            /// </summary>
            public const string WlanDistanceCalculatorDefaultFileName = "ConfigurationWizard.IndustrialCommunication.IntroPage.DeviceTypeChooserOption1.IWLAN_DistanceCalculator";
        }
    }
}
