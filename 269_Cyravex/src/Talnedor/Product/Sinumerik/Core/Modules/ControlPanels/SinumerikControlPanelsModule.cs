/*
 * Plugs the control panels configurator into the selection tool. A single MasterContainerViewModel
 * is registered with navigation, and an update handler and undo-redo listener are built once in
 * the constructor. Each selection builds a new master view model for one of four device type ids,
 * each with its own loaders and catalog provider. SinumerikOne and Sinumerik828D share one view
 * model class, configured with different catalog providers and header keys. Visibility requires a
 * selected PPU and, for SinumerikMc only, also panel data in the saved panel model.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Data;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.ControlPanels;

public class SinumerikControlPanelsModule : SinumerikModuleBase {
        private readonly IStateMachineClientApplication _applicationStateMachineClient;
        private readonly IStateMachineClientBusiness _businessStateMachineClient;
        private readonly IMessenger _messenger;
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly INavigationManager _navigationManager;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
        private readonly UndoRedoListener _undoRedoListener;
        private readonly IUpdateHandler _updateHandler;
        private readonly IPopupService _popupService;
        private readonly IDialogService _dialogService;
        private MasterContainerViewModel _masterViewModel;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly ISinumerikPopupService _sinumerikPopupService;
        private readonly ILocalizationService _localizationService;
        private readonly ISinumerikDataProviderFactory _dataProviderFactory;

        /// <summary>
        /// Injected services are stored as they are, except popupService, which is kept raw and
        /// also wrapped into the Sinumerik popup service. The SinumerikOne and 828D view models
        /// receive both forms.
        /// </summary>
        public SinumerikControlPanelsModule(IMessenger messenger, IStateMachineClientApplication applicationStateMachineClient,
        IStateMachineClientBusiness businessStateMachineClient, INavigationManager navigationManager,
        ISolutionGraph solutionGraph, IProductService productService, IChangeTrackingService changeTrackingService,
        ISolutionGraphAppComponent solutionGraphAppComponent, IMotionControlAccessorProvider motionControlAccessorProvider,
        IPopupService popupService, IStructuredContextService structuredContextService, IDialogService dialogService,
        ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
    {
        _messenger = messenger;
        _applicationStateMachineClient = applicationStateMachineClient;
        _businessStateMachineClient = businessStateMachineClient;
        _navigationManager = navigationManager;
        _solutionGraph = solutionGraph;
        _productService = productService;
        _solutionGraphAppComponent = solutionGraphAppComponent;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _popupService = popupService;
        _dialogService = dialogService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;

        // The listener shares this update handler and the change-tracking service. It is attached
        // and detached only in the selection handlers.
        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);

        // Localization is created locally and shared by the data provider factory, the popup
        // wrapper and every master view model built in GetMasterViewModel.
        _localizationService = new LocalizationService();
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localizationService);

        _sinumerikPopupService = new SinumerikPopupService(_popupService, _localizationService, structuredContextService);
    }

    private static string ApplicationModuleName => "SinumerikControlPanelsConfigurator";

    /// <summary>
    /// The container is created on the first call only, and registration repeats on every call. Its
    /// name is passed as a literal equal to ApplicationModuleName, so both must change together or
    /// IsThisModule would no longer match the container's name.
    /// </summary>
    private void InitConfigurator(INavigationManager navigationManager) {
        if (_masterViewModel == null) {
            _masterViewModel = new MasterContainerViewModel("SinumerikControlPanelsConfigurator", IsVisible);
        }

        navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
    }

    public override void Initialize() {
        InitConfigurator(_navigationManager);
        RegisterAppStates(_applicationStateMachineClient, _messenger);
    }

    protected override bool IsThisModule(string messageAppModule) {
        return messageAppModule == ApplicationModuleName;
    }

    /// <summary>
    /// Returns false as soon as the filter software model of the device's persistence has no
    /// selected PPU.
    /// </summary>
    protected override bool IsVisible(Device device) {
        var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider,
                    _dataProviderFactory, _localizationService, _solutionGraphAppComponent, _productService, _messenger);

        if (persistenceFactory.CreatePersistence(device.DeviceTypeId).LoadFilterSoftwareModel().SelectedPpu == null) {
            return false;
        }

        // Only SinumerikMc applies a second test: the loaded panel model must have a non-empty
        // Mlfb or at least one accessory. For example, an empty Mlfb with no accessories hides the
        // module. Other device types are visible once a PPU exists.
        if (device.DeviceTypeId == "SinumerikMc") {
            var mc = persistenceFactory.CreatePersistenceMc().LoadPanelModel();
            return !string.IsNullOrEmpty(mc.Mlfb) || mc.Accessories.Any();
        }
        return true;
    }

    /// <summary>
    /// Listening starts before the view model is built. The new view model then becomes the
    /// container content and the container refreshes.
    /// </summary>
    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state) {
        _undoRedoListener.Attach();
        var device = _businessStateMachineClient.GetSelectedDevice();

        var masterViewModel = GetMasterViewModel(device);
        _masterViewModel.Content = masterViewModel;
        _masterViewModel.Refresh();

        // A fresh PersistenceFactory for this device goes, with the same view model, to the update
        // handler before UpdatedExternally is raised.
        var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider,
            _dataProviderFactory, _localizationService, _solutionGraphAppComponent, _productService, _messenger);
        _updateHandler.Activate(masterViewModel, persistenceFactory, device);
        _updateHandler.UpdatedExternally();
    }

    /// <summary>
    /// Maps the device type id to a newly built master view model, and an unknown id throws an
    /// ArgumentException with no message. Each call creates new loaders and catalog providers, so
    /// nothing is reused between selections.
    /// </summary>
    private MasterViewModelBase GetMasterViewModel(Device device) {

        switch (device.DeviceTypeId) {

            // Sinumerik808DAdvanced pairs a filter loader with a catalog provider that also takes
            // the product service. This is the only branch here that uses the product service.
            case "Sinumerik808DAdvanced":
                var apLoader = new ControlPanelFilterLoader();
                var apCatalogProvider = new CatalogDataProvider(_productService, apLoader);

                return new Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.ViewModels.MasterViewModel(_updateHandler, apCatalogProvider, _localizationService);

            case "SinumerikMc":
                // SinumerikMc feeds its catalog provider from two loaders, one for panel filters
                // and one for panel accessories.
                var panelsFiltersLoaderMc = new Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure.ControlPanelFiltersLoader();
                var panelAccessoriesLoaderMc = new Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure.ControlPanelAccessoriesLoader();
                return new Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.ViewModels.MasterViewModel(new CatalogDataProviderMc(panelsFiltersLoaderMc, panelAccessoriesLoaderMc), _localizationService, _updateHandler);

            case "SinumerikOne":
                // SinumerikOne loads its filter once through LoadFilter and wraps the result in
                // the Core control panels CatalogDataProvider. The number 10 and the header key
                // are passed unchanged to the shared view model.
                var catalogDataProviderOne = new Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure.ControlPanelAccessoriesLoader();
                return new MachineControlPanelMasterViewModel(new Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels.CatalogDataProvider(catalogDataProviderOne.LoadFilter()), _updateHandler, _popupService, _sinumerikPopupService, _localizationService,
                    _dialogService, _textProvider, _commercialService, _technicalCompareService, 10, "Sinumerik.ControlPanels.Header");

            case "Sinumerik828D":
                // Sinumerik828D differs from the SinumerikOne branch only in its loader, its
                // CatalogDataProvider828D and its header key; the services and the number 10 are
                // the same.
                var catalogDataProvider828D = new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.ControlPanels.Structure.ControlPanelAccessoriesLoader();
                return new MachineControlPanelMasterViewModel(new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.ControlPanels.Data.CatalogDataProvider828D(catalogDataProvider828D.LoadFilter()), _updateHandler, _popupService, _sinumerikPopupService, _localizationService,
                    _dialogService, _textProvider, _commercialService, _technicalCompareService, 10, "Sinumerik828d.ControlPanels.Header");

            default:
                throw new ArgumentException();
        }
    }

    /// <summary>
    /// Stops undo-redo listening and resets the shared container; the container is not unregistered
    /// here.
    /// </summary>
    protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message) {
        _undoRedoListener.Detach();
        _masterViewModel.Reset();
    }
}
