/*
 * Registers a navigable software configurator and fills it, on each selection, with view models
 * from a factory chosen by device type. Initialize creates or reuses one MasterContainerViewModel
 * and registers it. It also adds a SinumerikStrategy to the device-properties strategy repository,
 * then registers application states. Selection attaches undo/redo tracking and puts the chosen
 * factory's master view model into the container. It then activates the shared UpdateHandler with
 * a new PersistenceFactory for the device. Unselection detaches tracking and resets the container.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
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
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;

public class SinumerikSoftwareModule : SinumerikModuleBase
{
    /// <summary>
    /// Serves both as the navigation registration key and as the name IsThisModule matches against.
    /// </summary>
    private static string ApplicationModuleName => "SinumerikSoftwareConfigurator";

    private readonly IStateMachineClientApplication _applicationStateMachineClient;
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly IDevicePropertiesStrategyRepository _devicePropertiesStrategyRepository;
    private readonly ILocalizationService _localization;
    private readonly IMessenger _messenger;
    private readonly UndoRedoListener _undoRedoListener;


    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly INavigationManager _navigationManager;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
    private readonly IStructuredContextService _structuredContextService;
    private readonly UpdateHandler _updateHandler;
    /// <summary>
    /// Created once in InitConfigurator and reused afterwards; each selection replaces only its
    /// Content.
    /// </summary>
    private MasterContainerViewModel _masterViewModel;
    private readonly IDialogService _dialogService;
    private readonly ISinumerikDataProviderFactory _dataProviderFactory;

    public SinumerikSoftwareModule(
        IMessenger messenger,
        IStateMachineClientApplication applicationStateMachineClient,
        IStateMachineClientBusiness businessStateMachineClient, INavigationManager navigationManager,
        IProductService productService, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        ISolutionGraphAppComponent solutionGraphAppComponent, IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository, IPopupService popupService, IStructuredContextService structuredContextService, IDialogService dialogService)
    {
        _messenger = messenger;
        _applicationStateMachineClient = applicationStateMachineClient;
        _businessStateMachineClient = businessStateMachineClient;
        _navigationManager = navigationManager;
        _productService = productService;
        _solutionGraph = solutionGraph;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _solutionGraphAppComponent = solutionGraphAppComponent;
        _devicePropertiesStrategyRepository = devicePropertiesStrategyRepository;
        // Created here rather than injected, and shared with the data provider factory, the popup
        // service and every view model factory.
        _localization = new LocalizationService();

        // One UpdateHandler is shared with the undo/redo listener and each view model factory, and
        // it is re-activated on every selection.
        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);
        _popupService = popupService;
        _structuredContextService = structuredContextService;
        _dialogService = dialogService;
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localization);
    }

    private void InitConfigurator(INavigationManager navigationManager)
    {
        // The null-coalescing keeps a single container across repeated Initialize calls. IsVisible
        // is handed over as a delegate so the container can query visibility per device.
        _masterViewModel = _masterViewModel ?? new MasterContainerViewModel(ApplicationModuleName, IsVisible);
        navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
        
        
        // This popup service is built only for the strategy. It wraps the injected popup service
        // with this module's localization and structured context service.
        var popupService = new SinumerikPopupService(_popupService, _localization, _structuredContextService);
        
        // The strategy is registered at initialization, regardless of which device is selected
        // later.
        var strategy = new SinumerikStrategy(_productService, popupService);
        _devicePropertiesStrategyRepository.AddStrategy(strategy);
    }
    
    public override void Initialize()
    {
        InitConfigurator(_navigationManager);
        // Runs after the container exists, because OnAppModuleSelectedState dereferences
        // _masterViewModel.
        RegisterAppStates(_applicationStateMachineClient, _messenger);
    }

    protected override bool IsThisModule(string messageAppModule)
    {
        return messageAppModule == ApplicationModuleName;
    }

    /// <summary>
    /// Loads the filter software model through a throwaway PersistenceFactory on every call. The
    /// module counts as visible only when that model has a selected PPU.
    /// </summary>
    protected override bool IsVisible(Device device)
    {
        var persistenceFactory = new PersistenceFactory(device, _solutionGraph,  _motionControlAccessorProvider, 
            _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService,
            _messenger);
        
        //visible when PPU selected
        return persistenceFactory.CreatePersistence(device.DeviceTypeId).LoadFilterSoftwareModel()
                   .SelectedPpu != null;
    }

    /// <summary>
    /// Order matters here: attach tracking, choose a factory by device type, publish its master
    /// view model, then activate the update handler and trigger an update.
    /// </summary>
    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
    {
        _undoRedoListener.Attach();
        
        var device = _businessStateMachineClient.GetSelectedDevice(); 

        // Four device type ids are recognised, each with its own ViewModelFactory and argument
        // set; any other id throws ArgumentException. The 828D factory receives the product
        // service and accessor provider instead of a data provider from _dataProviderFactory.
        IViewModelFactory viewModelFactory = device.DeviceTypeId switch
        {
            "Sinumerik808DAdvanced" => new Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.ViewModelFactory(_localization, _updateHandler, new SoftwareFilterLoader(), _dialogService, _popupService, _dataProviderFactory.CreateSinumerik808DataProvider()),
            "SinumerikMc" => new Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Software.ViewModelFactory(_localization, _updateHandler, _popupService, _dialogService, _dataProviderFactory.CreateSinumerikMcDataProvider()),
            "SinumerikOne" => new Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.ViewModelFactory(_localization, _updateHandler, _dialogService, _popupService, _dataProviderFactory.CreateSinumerikOneDataProvider()),
            "Sinumerik828D" => new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.ViewModelFactory(_productService, _motionControlAccessorProvider, _localization, _updateHandler, _dialogService, _popupService),
            _ => throw new ArgumentException()
        };
        // This one view model becomes both the container content and the target the update handler
        // is activated with.
        var masterViewModel = viewModelFactory.Master();
        
        _masterViewModel.Content = masterViewModel;
        _masterViewModel.Refresh();
        
        // A new factory per selection binds persistence to the device that is currently selected.
        var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider,
            _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService,
            _messenger);
        // Activate comes before UpdatedExternally so that the update targets this selection's view
        // model and device.
        _updateHandler.Activate(masterViewModel, persistenceFactory, device);
        _updateHandler.UpdatedExternally();
    }

    /// <summary>
    /// Reverses the selection steps by stopping undo/redo tracking and resetting the container.
    /// </summary>
    protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        _undoRedoListener.Detach();
        _masterViewModel.Reset();
    }
}
