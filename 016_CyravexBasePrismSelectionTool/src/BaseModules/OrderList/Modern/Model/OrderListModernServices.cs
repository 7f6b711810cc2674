/*
 * Groups the services the modern order list works with into one object whose properties are set
 * one by one. Every property is nullable with a public setter, and nothing checks them. Any of
 * them may be unset, so a reader must test for null before use.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Text;
using Cyravex.Base.Web;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.IO.Excel;
using Cyravex.Messaging;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;
using Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    public class OrderListModernServices

    {
        public IApplicationMode? ApplicationMode { get; set; }
        public IFeatureService? FeatureService { get; set; }
        /// <summary>
        /// DriveTrainServiceCloud is one implementation; its lookups return nothing and its
        /// creation calls throw.
        /// </summary>
        public IDriveTrainService? DriveTrainService { get; set; }
        public IOrderListService? OrderListService { get; set; }
        public ILocaleAppComponent? LocaleAppComponent { get; set; }
        public IAppSettings? AppSettings { get; set; }
        public IChangeTrackingService? ChangeTrackingService { get; set; }
        public ICommercialService? CommercialService { get; set; }
        /// <summary>
        /// This is the same interface DriveTrainTstCloudCommunicationService sends its POST, GET
        /// and PUT requests through.
        /// </summary>
        public IHttpService? HttpService { get; set; }
        public IDialogService? DialogService { get; set; }
        public IEditionsService? EditionService { get; set; }
        public IExcelFile? ExcelFile { get; set; }
        /// <summary>
        /// This is the same interface ManufacturerSelection resolves through the service locator
        /// for the Other manufacturer name.
        /// </summary>
        public ITextAppComponent? LocaleText { get; set; }
        public IManufacturerInfoService? ManufacturerInfoService { get; set; }
        public IMlfbFormatterProvider? MlfbFormatterProvider { get; set; }
        public IMessenger? Messenger { get; set; }
        public INavigationObjectFactory? NavigationObjectFactory { get; set; }
        public IPluginRepository? PluginRepository { get; set; }
        public IPopupService? PopupService { get; set; }
        public IProductServiceDataSource? ProductDataSource { get; set; }
        public IProductService? ProductService { get; set; }
        public IProjectTreeSortService? ProjectTreeSortService { get; set; }
        /// <summary>
        /// Together with StatisticsService, this matches the two constructor arguments of
        /// ExtendedExchangeOptionStatisticService.
        /// </summary>
        public ISolutionGraph? SolutionGraph { get; set; }
        public IStatisticsService? StatisticsService { get; set; }
        public IApplicationTerminationService? TerminationService { get; set; }
        /// <summary>
        /// Its implementation in this namespace returns an empty string, the Error state or null on
        /// failed requests instead of throwing.
        /// </summary>
        public IDriveTrainTstCloudCommunicationService? DriveTrainTstCloudCommunicationService { get; set; }
        public IConnectionService? ConnectionService { get; set; }
        public IEquipmentIdentifierService? EquipmentIdentifierService { get; set;}
    }
}
