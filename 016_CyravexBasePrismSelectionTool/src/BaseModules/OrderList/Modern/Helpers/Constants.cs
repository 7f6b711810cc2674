/*
 * Gathers the string keys used by the modern order list: info and view text ids resolved through
 * language files, quantity unit ids, export and mail identifiers, details row types, and
 * data-table column headers. Nested structs group related ids. Because the values are consts, they
 * are inlined at compile time, so a changed value needs every assembly that uses it rebuilt.
 * Prefixes differ from group to group (OrderListModern., OrderList., CA., MDC., SendMailViewer.),
 * so a key must be copied exactly rather than rebuilt from a pattern.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
    using Business.SelectionTool.Model;
    using TextIds = Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers.Constants.TextIds;

    public static class Constants
    {
        /// <summary>
        /// The info-panel texts share the "OrderListModern.Info." prefix.
        /// </summary>
        public const string SingleItemsConfiguredQuantity = "OrderListModern.Info.SingleItemsConfiguredQuantity";
        public const string SingleItemsInOrderList = "OrderListModern.Info.SingleItemsInOrderList";
        public const string MinimumOrderQuantity = "OrderListModern.Info.MinimumOrderQuantity";
        public const string OptimizedArticle = "OrderListModern.Info.Optimized";
        public const string ArticleInOptimizedContainer = "OrderListModern.Info.ArticleInOptimizedContainer";
        public const string OrderQuantity = "OrderListModern.Info.OrderQuantity";
        public const string UnusedQuantity = "OrderListModern.Info.UnusedQuantity";
        public const string MailMessageSubject = "SendMailViewer.OrderList.Message.Subject";
        /// <summary>
        /// These singular and plural unit ids carry no dotted prefix, unlike BaseQuantityUnitId
        /// below.
        /// </summary>
        public const string SingularQuantityUnitId = "Single";
        public const string PluralQuantityUnitId = "Multiple";
        public const string BaseQuantityUnitId = "CA.AL.BaseQuantityUnit";
        public const string MailMessageBody = "SendMailViewer.OrderList.Message.Body";
        public const string SlotListExportSource = "OrderList";
        public const string SlotListExportName = "MDC.SlotList.ExportName";
        /// <summary>
        /// Has the same value as TextIds.DataTable.Columns.Pieces, so both resolve to one text.
        /// </summary>
        public const string SingleArticleKey = "CA.AL.Pieces";
        public const string OrderCountChanges = "OrderCountChanges";
        public const string ContainerOrderCountChanges = "ContainerOrderCountChanges";
        public const string ContainerOptimizedArticles = "ContainerOptimizedArticles";
        public const string ExpandString = "Expand";
        public const string CollapseString = "Collapse";
        public const string SpecificationTextText = "OrderList.SpecificationText.Info";
        /// <summary>
        /// Unlike TextIds.Deviation, this value puts "LocaleText " in front of the same key, so the
        /// two constants are not interchangeable.
        /// </summary>
        public const string DeviationTextId = "LocaleText OrderList.Item.ArticleCount.Deviation";
        public const string SpecificationTextTitle = "OrderList.SpecificationTexts";
        /// <summary>
        /// Holds an absolute address rather than a text id.
        /// </summary>
        public const string SpecificationTextFallBackUrl = "http://specification-texts.example";
        public const string Ca01Export = "CommercialServiceCa01.export";
        public const string IndustryMallExport = "OrderList.Mall.Order";
        /// <summary>
        /// The element separator is a tab character.
        /// </summary>
        public const string CsvElementSeparator = "\t";
        /// <summary>
        /// A file name with its .html extension, not a text id.
        /// </summary>
        public const string CaxFileName = "CAxExport.html";
        public const string ThirdPartVendor = "CA.ThirdPartyVendor";
        public const string Ca01OrderListSuccess = "CommercialServiceCa01.OrderListSuccess";
        public const string Ca01OrderListSuccessClose = "CommercialServiceCa01.OrderListSuccessClose";
        public const string AppName = "APP.Name";
        public const string PrizeOnRequest = "Order.MasterView.PrizeOnRequest";
        public const string PriceNotFound = "Order.MasterView.PriceNotFound";
        public const string PrizeOnRequestNote = "Order.MasterView.PrizeOnRequestNote";

        /// <summary>
        /// Row type names for the details view. The values of MinOrderQuantity and ForeignProduct
        /// are spelled differently from their member names, so matching must use the constants, not
        /// the identifiers.
        /// </summary>
        public struct DetailsRowTypes
        {
            public const string None = "None";
            public const string Optimized = "Optimized";
            public const string OrderCountChanged = "OrderCountChanged";
            public const string PackagingUnit = "PackagingUnit";
            public const string MinOrderQuantity = "MininumOrderQuantity";
            public const string ForeignProduct = "ForeignProcut";
        }

        public struct DisplayMode
        {
            public const string DeviceName = "DeviceName";
        }

        /// <summary>
        /// Overview texts for the minimum order quantity and the packaging unit.
        /// </summary>
        public struct InfoViewTexts
        {
            public const string MoqText = "OrderListModern.Info.OverviewText.MoQ";
            public const string PackagingUnitText = "OrderListModern.Info.OverviewText.Package";
        }

        /// <summary>
        /// Also imported by alias at the top of this file, so code here can name TextIds without
        /// the Constants qualifier.
        /// </summary>
        public struct TextIds
        {
            public const string Deviation = "OrderList.Item.ArticleCount.Deviation";

            public struct DataTable
            {
                /// <summary>
                /// Column header text ids for the data-table export. Several reuse CA.EC and CA.AL
                /// keys, Position comes from the Excel export group, and Level comes from the CSV
                /// group.
                /// </summary>
                public struct Columns
                {
                    public const string Level = "OrderListExport.CSV.Level";
                    public const string Position = "OrderListExport.Excel.Position";
                    public const string Text = "CA.EC.1";
                    public const string ArticleNumber = "CA.EC.2";
                    public const string Pieces = "CA.AL.Pieces";
                    public const string Quantity = "CA.AL.ExportQuantity";
                    public const string UnitPrice = "CA.EC.7";
                    public const string TotalPrice = "CA.EC.8";
                    public const string Currency = "OrderListExport.CurrencyColumn";
                    public const string Comment = "CA.EC.10";
                    public const string Unit = "CA.AL.OrderUnits";
                }
            }

            public struct DriveTrain
            {
                public const string DriveTrainId = "OrderList.DriveTrain";
            }

            /// <summary>
            /// Three ids for the drive-train-price-not-ready case: a fetching text, a dialog header
            /// and a message.
            /// </summary>
            public struct DriveTrainPriceNotReady
            {
                public const string FetchingPricesId = "DriveTrainPriceNotReady.FetchingPrices";

                public const string DialogHeaderId = "DriveTrainPriceNotReady.DialogHeader";

                public const string MessageId = "DriveTrainPriceNotReady.Message";
            }

            /// <summary>
            /// Export-related texts. MailId points to a command text id, and
            /// DriveTrainUserNotLoggedIn covers the drive train export when no user is logged in.
            /// </summary>
            public struct Export
            {
                public const string ExportId = "OrderList.Export.Header";

                public const string DocumentationId = "OrderList.Documentation.Header";

                public const string MailId = "OrderList.SendOrderMailCommand";

                public const string BackToCartId = "OrderList.Export.BackToCart";

                public const string ExportWithoutDriveTrainId = "OrderList.Export.ExportWithoutDriveTrain";

                public const string DriveTrainUserNotLoggedIn = "OrderList.Export.DriveTrain.UserNotLoggedIn";
            }

            public struct ExportWithDriveTrain
            {
                public const string DialogHeaderId = "ExportWithDriveTrain.DialogHeader";

                public const string MessageId = "ExportWithDriveTrain.Message";
            }

            /// <summary>
            /// The price-fetching text and the single, list and customer price column headers of
            /// the order list view.
            /// </summary>
            public struct OrderListView
            {
                public const string OrderListFetchingPrice = "OrderList.FetchingPrice";
                public const string ListHeadersSinglePrice = "OrderList.ListHeaders.SinglePrice";
                public const string ListHeadersListPrice = "OrderList.ListHeaders.ListPrice";
                public const string ListHeadersCustomerPrice = "OrderList.ListHeaders.CustomerPrice";
            }
        }
    }
}
