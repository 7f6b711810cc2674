using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Catalog;
using Cyravex.Base.Windows.Prism.Dialogs;
using System.Linq;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Text;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Messaging;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.ComponentModel;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels
{
    /// <summary>
    /// ViewModel of the article chooser for the power supply option.
    /// </summary>
    internal class PowerSupplyChooserViewModel
    {
        /// <summary>
        /// The CatalogProvider to get the catalog presenter
        /// </summary>
        private readonly ICatalogProvider _catalogProvider;
        /// <summary>
        /// The DialogService to get the catalog presenter
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// The PopupService to get the catalog presenter
        /// </summary>
        private readonly IPopupService _popupService;
        /// <summary>
        /// The TextAppComponent to get the catalog presenter
        /// </summary>
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// The LocaleAppComponent to get the catalog presenter
        /// </summary>
        private readonly ILocaleAppComponent _localeAppComponent;
        /// <summary>
        /// The AppSettings to get the catalog presenter
        /// </summary>
        private readonly IAppSettings _appSettings;
        /// <summary>
        /// The TextProvider to get the catalog presenter
        /// </summary>
        private readonly ITextProvider<string> _textProvider;
        /// <summary>
        /// The CommercialService to get the catalog presenter
        /// </summary>
        private readonly ICommercialService _commercialService;
        /// <summary>
        /// The TechnicalCompareService to get the catalog presenter
        /// </summary>
        private readonly ITechnicalCompareService _technicalCompareService;
        /// <summary>
        /// The Messenger to get the catalog presenter
        /// </summary>
        private readonly IMessenger _messenger;
        /// <summary>
        /// The SolutionGraph to get the catalog presenter
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;
        /// <summary>
        /// The StateMachineClientBusiness to get the catalog presenter
        /// </summary>
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        /// <summary>
        /// The GroupService to get the catalog presenter
        /// </summary>
        private readonly IGroupService _groupService;
        /// <summary>
        /// The CatalogInfosService to get the catalog presenter
        /// </summary>
        private readonly ICatalogInfosService _catalogInfosService;
        /// <summary>
        /// The AccessoryTypeService to get the catalog presenter
        /// </summary>
        private readonly IAccessoryTypeService _accessoryTypeService;
        /// <summary>
        /// The StatisticsService to get the catalog presenter
        /// </summary>
        private readonly IStatisticsService _statisticsService;
        /// <summary>
        /// The UserSelectionService to get the catalog presenter
        /// </summary>
        private readonly IUserSelectionService _userSelectionService;
        /// <summary>
        /// The ChangeTrackingService to get the catalog presenter
        /// </summary>
        private readonly IChangeTrackingService _changeTrackingService;
        /// <summary>
        /// The WaitingPopUpService to get the catalog presenter
        /// </summary>
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        /// <summary>
        /// The DeviceFactoryService to get the catalog presenter
        /// </summary>
        private readonly IDeviceFactoryService _deviceFactoryService;
        /// <summary>
        /// The ProductService to get the catalog presenter
        /// </summary>
        private readonly IProductService _productService;

        /// <summary>
        /// Constructs the view model.
        /// </summary>
        /// <param name="catalogProvider">Where to get the power supplies from</param>
        /// <param name="waitingPopUpService">The waiting pop-up service</param>
        /// <param name="deviceFactoryService">The device factory service</param>
        public PowerSupplyChooserViewModel(ICatalogProvider catalogProvider, IDialogService dialogService, IPopupService popupService,
            IProductService productService,
            ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider,
            ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, 
            IDeviceFactoryService deviceFactoryService)
        {
            _catalogProvider = catalogProvider;
            _dialogService = dialogService;
            _popupService = popupService;
            _appSettings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;

            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
            _productService = productService;

            // The catalog popup is shown modally from the constructor, so constructing this view
            // model blocks until the user closes it; Result is final once the constructor returns.
            RefreshInternal();
        }

        /// <summary>
        /// The <see cref="ArticleChooserResult"/> with the result of the power supply chooser.
        /// </summary>
        public ArticleChooserResult? Result { get; private set; }

        /// <summary>
        /// The TextId to show the header of the popup
        /// </summary>
        private const string SelectPowerSupplyTextId = "Sidoor.Component.PowerSupplies";

        /// <summary>
        /// Opens the power supply catalog popup and turns the user's pick into Result. Result stays
        /// null when nothing was picked or the picked item has no order number.
        /// </summary>
        private void RefreshInternal()
        {
            // Every service is passed straight through to the catalog presenter factory; this
            // class keeps them only for that call.
            Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects.CatalogResult catalogResult = CatalogPresenterFactory.GetCatalogPresenter(_catalogProvider.CreateCatalogMetaInfos(),
                _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _appSettings, _textProvider,
                _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService,
                _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
                _waitingPopUpService, _deviceFactoryService, null).ShowPopup(SelectPowerSupplyTextId, null);
            // Cleared first so a cancelled popup, a null catalog result or a missing final item
            // always leaves Result null rather than holding an earlier pick.
            Result = null;
            // Both null-conditional steps are needed: the popup can return no result, and a result
            // can have no final catalog item.
            string? mlfb = catalogResult?.FinalCatalogItem?.Mlfb;
            // Null and empty order numbers are treated alike, so neither produces a result.
            if (string.IsNullOrEmpty(mlfb)) { return; }
            // Accessories without an order number are dropped, so the list may be shorter than
            // catalogResult.Accessories, e.g. three accessories with one empty number give two
            // ids. The multiplier is read with .Value, so it must be set whenever a final item
            // exists.
            Result = new(mainArticleMlfb: mlfb, accessoryMlfbs: catalogResult.Accessories.Select(static accessory => accessory.Mlfb).Where(static accessoryMlfb => !string.IsNullOrEmpty(accessoryMlfb)).ToList(), multiplier: catalogResult.Multiplier.Value.AsInt());
        }
    }
}
