/*
 * Hosts the Sinumerik overview page and fills it when the module is selected. Initialize registers
 * one container with the navigation manager and registers the app states. The container is shown
 * for a device only when that device's loaded filter software model has a selected PPU. Selection
 * attaches the undo/redo listener and builds the overview master view model from the solution
 * graph, pricing, settings, commercial, dialog and popup services. It then shows that view model
 * and activates the update handler with it, a persistence factory and the device. Unselection
 * detaches the listener and resets the container.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Overview;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Overview;


public class SinumerikOverviewModule : SinumerikModuleBase
{
    private readonly IStateMachineClientApplication _applicationStateMachineClient;
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly ILocalizationService _localization;
    private readonly IMessenger _messenger;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly INavigationManager _navigationManager;
    private readonly IPriceService _priceService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
    private readonly IAppSettings _appSettings;
    private readonly UndoRedoListener _undoRedoListener;
    private readonly UpdateHandler _updateHandler;
    private MasterContainerViewModel _masterViewModel;
    private readonly ICommercialService _commercialService;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ISinumerikDataProviderFactory _dataProviderFactory;

    public SinumerikOverviewModule(
        IMessenger messenger,
        IStateMachineClientApplication applicationStateMachineClient,
        IStateMachineClientBusiness businessStateMachineClient,
        INavigationManager navigationManager,
        ISolutionGraph solutionGraph,
        IPriceService priceService,
        IChangeTrackingService changeTrackingService,
        ISolutionGraphAppComponent solutionGraphAppComponent,
        IProductService productService,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        IAppSettings appSettings,
        ICommercialService commercialService,
        IDialogService dialogService,
        IPopupService popupService)
    {
        _messenger = messenger;
        _applicationStateMachineClient = applicationStateMachineClient;
        _businessStateMachineClient = businessStateMachineClient;
        _navigationManager = navigationManager;
        _solutionGraph = solutionGraph;
        _priceService = priceService;
        _solutionGraphAppComponent = solutionGraphAppComponent;
        _productService = productService;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _commercialService = commercialService;
        _dialogService = dialogService;
        _popupService = popupService;
        // These are created here rather than injected. The listener wraps the same update handler,
        // and the data provider factory uses this module's localization instance, which is
        // assigned before it.
        _localization = new LocalizationService();
        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);
        _appSettings = appSettings;
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localization);
    }

    /// <summary>
    /// Serves as the navigation key and as the match in IsThisModule, so both rely on this one
    /// name.
    /// </summary>
    private static string ApplicationModuleName => "SinumerikOverview";

    private void InitConfigurator(INavigationManager navigationManager)
    {
        if (_masterViewModel == null)
        {
            // Created once, with IsVisible as its visibility predicate, so the PPU check decides
            // whether the page is offered.
            _masterViewModel = new MasterContainerViewModel(ApplicationModuleName, IsVisible);
        }

        navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
    }

    public override void Initialize()
    {
        InitConfigurator(_navigationManager);
        RegisterAppStates(_applicationStateMachineClient, _messenger);
    }

    protected override bool IsThisModule(string messageAppModule)
    {
        return messageAppModule == ApplicationModuleName;
    }

    protected override bool IsVisible(Device device)
    {
        // Builds a fresh persistence factory on every call; for example, a device whose filter
        // software model has no SelectedPpu yields false and the page stays hidden.
        var factory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localization, _solutionGraphAppComponent,  _productService, _messenger);

        return factory.CreatePersistence(device.DeviceTypeId).LoadFilterSoftwareModel().SelectedPpu != null;
    }

    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
    {
        _undoRedoListener.Attach();
        var device = _businessStateMachineClient.GetSelectedDevice();
        // Unlike the device-specific modules, there is no device-type switch here, and the factory
        // takes the business state machine client itself rather than the selected device.
        var viewModelFactory = new ViewModelFactory(_solutionGraph, _priceService, _localization, _businessStateMachineClient, _appSettings, _commercialService, _dialogService,_popupService);
        var innerMasterViewModel = viewModelFactory.Master();

        _masterViewModel.Content = innerMasterViewModel;
        _masterViewModel.Refresh();

        // Here the persistence factory is needed only by the update handler, so it is built after
        // the content is in place.
        var factory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService, _messenger);
        // Activate runs before UpdatedExternally, so that call reaches a handler that already
        // holds the view model, the persistence factory and the device.
        _updateHandler.Activate(innerMasterViewModel, factory, device);
        _updateHandler.UpdatedExternally();
    }

    protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        // Reverses the Attach done on selection and resets the container until the next selection.
        _undoRedoListener.Detach();
        _masterViewModel.Reset();
    }

}
