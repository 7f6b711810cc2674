/*
 * Backs the order list footer, whose single export command takes a format string and routes it.
 * "IndustryMall" and "DriveTrains" export at once, "EEO" records a click and opens the exchange
 * option selector, and any other value opens the export popup in that mode. One export manager and
 * one content model are created here and handed to every popup the footer opens, so all those
 * exports share them.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Footer
{
    using System;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Dialog;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Export;
    using System.Threading.Tasks;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Export;
    using static Cyravex.Business.GlobalConstants;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Logging;
    using Cyravex.ServiceLocation;
    using Cyravex.Windows.Prism;

    internal class FooterViewModel : ViewModelBase
    {
        #region Fields

        private readonly IExtendedExchangeOptionStatisticService _eeoStatisticService;
        private readonly OrderListModernModel _model;
        private readonly OrderListExportManager _orderListExportManager;
        private readonly OrderListContentModel _orderListContentModel;
        private readonly IProductService _productService;

        #endregion Fields

        #region Constructor

        public FooterViewModel(OrderListModernModel model, ISolutionGraph graph, IExtendedExchangeOptionStatisticService eeoStatisticService, IProductService productService)
        {
            _model = model;
            _eeoStatisticService = eeoStatisticService;
            _productService = productService;
            _orderListExportManager = new OrderListExportManager(_model, graph);

            // The equipment identifier service is taken from the service locator rather than
            // passed in, so it must be registered before the footer is built.
            var equipmentIdentifier = ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>();
            _orderListContentModel = new OrderListContentModel(graph, model, equipmentIdentifier, _productService);
        }

        #endregion Constructor

        #region Properties

        public string CurrentCommericalExportText
        {
            get
            {
                // Same rule as in the direct-order dialog: "CA01" chooses the alternative caption;
                // evaluated on every read.
                var aggregateOrderCatalogMode = "CA01";
                var catalogMode = _model.CommercialService.GetCatalogMode();
                return _model.LocaleText.GetText(catalogMode == aggregateOrderCatalogMode
                    ? "CommercialServiceCa01.export"
                    : "OrderList.Mall.Order");
            }
        }

        /// <summary>
        /// A new command object is built on each read, and it can always execute.
        /// </summary>
        public DelegateCommand<string> ExportCommand => new DelegateCommand<string>(async format => await OnExportCommandExecute(format), _ => true);

        public bool IsDriveTrainExportVisible => _orderListContentModel.CanExportDriveTrain();

        public bool IsExportIndustryMallVisible => !_model.EditionService.IsEghEdition;

        public bool IsExportVisible => true;

        #endregion Properties

        #region Methods

        private async Task OnExportCommandExecute(string format)
        {
            try
            {
                switch (format)
                {
                    case "IndustryMall":
                    case "DriveTrains":
                        // These two formats skip the popup and go straight to the export manager.
                        await _orderListExportManager.StartExport(format);
                        break;

                    case "EEO":
                        // The click is recorded before the selector is shown.
                        _model.StatisticsService.RecordAsync(StatisticsEventIds.ExtendedExchangeOptionClickEvent401);
                        var eeoSelectorViewModel = new EeoSelectorViewModel(_model, _orderListExportManager, _eeoStatisticService, _productService);
                        // Nothing is shown when no popup service is set.
                        _model.PopupService?.ShowModal<EeoSelectorView>(eeoSelectorViewModel);
                        break;

                    default:
                        // Any other string, including null, becomes the popup type. For example,
                        // "Mail" yields mail mode and "Documentation" yields documentation mode,
                        // while null or an unknown value yields print mode.
                        OpenExportPopup(format);
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors from every branch are logged rather than thrown, since the async command
                // lambda has no awaiting caller.
                GLog.Error(this, e);
            }
        }

        private void OpenExportPopup(string popupType)
        {
            var exportViewModel = new ExportViewModel(_model, popupType, _orderListExportManager, _orderListContentModel);
            _model.PopupService?.Show<ExportView>(exportViewModel);
        }

        #endregion Methods
    }
}
