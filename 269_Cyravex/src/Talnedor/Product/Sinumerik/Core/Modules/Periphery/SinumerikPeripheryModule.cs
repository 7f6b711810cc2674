/*
 * Registers a navigable periphery configurator and rebuilds its content each time the module is
 * selected. Initialize creates or reuses one MasterContainerViewModel, registers it under a fixed
 * name, and then hooks up application states through the base class. On selection, undo/redo
 * tracking is attached and a PeripheryMasterViewModel is built around content chosen by device
 * type. The shared UpdateHandler is then activated with a fresh PersistenceFactory for the
 * selected device. On unselection, tracking is detached and the container is reset.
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
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Periphery;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

public class SinumerikPeripheryModule : SinumerikModuleBase
{
    /// <summary>
    /// Serves both as the navigation registration key and as the name IsThisModule matches against,
    /// so the two stay consistent.
    /// </summary>
    private static string ApplicationModuleName => "SinumerikPeripheryConfigurator";

    private readonly IStateMachineClientApplication _applicationStateMachineClient;
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly ILocalizationService _localization;
    private readonly IMessenger _messenger;
    private readonly UndoRedoListener _undoRedoListener;

    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IDialogService _dialogService;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly INavigationManager _navigationManager;
    private readonly IPopupService _popupService;
    private readonly ISinumerikPopupService _sinumerikPopupService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
    private readonly UpdateHandler _updateHandler;
    private readonly ISinumerikDataProviderFactory _dataProviderFactory;
    /// <summary>
    /// Created once in InitConfigurator and reused afterwards; each selection replaces only its
    /// Content.
    /// </summary>
    private MasterContainerViewModel _masterViewModel;

    public SinumerikPeripheryModule(IMessenger messenger, IStateMachineClientApplication applicationStateMachineClient,
        IStateMachineClientBusiness businessStateMachineClient, INavigationManager navigationManager,
        IProductService productService, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService,
        ISolutionGraphAppComponent solutionGraphAppComponent, IPopupService popupService, IStructuredContextService structuredContextService, IMotionControlAccessorProvider motionControlAccessorProvider, IDialogService dialogService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
    {
        _messenger = messenger;
        _applicationStateMachineClient = applicationStateMachineClient;
        _businessStateMachineClient = businessStateMachineClient;
        _navigationManager = navigationManager;
        _productService = productService;
        _solutionGraph = solutionGraph;
        _solutionGraphAppComponent = solutionGraphAppComponent;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _dialogService = dialogService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        // The localization service is created here rather than injected. The same instance reaches
        // the data provider factory, the popup service and the view models.
        _localization = new LocalizationService();

        // One UpdateHandler lives as long as the module. The undo/redo listener, the device
        // content and the master view model all receive this same instance, and Activate
        // re-targets it on each selection.
        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);
        _popupService = popupService;
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localization);
        _sinumerikPopupService = new SinumerikPopupService(popupService, _localization, structuredContextService);
    }

    private void InitConfigurator(INavigationManager navigationManager)
    {
        // The null-coalescing keeps a single container if Initialize runs more than once.
        // IsVisible is passed as a delegate so the container can ask, per device, whether to show.
        _masterViewModel = _masterViewModel ?? new MasterContainerViewModel(ApplicationModuleName, IsVisible);
        navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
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
    /// Builds a throwaway PersistenceFactory for the given device and loads its filter software
    /// model. The module counts as visible only when that model has a selected PPU, and every call
    /// repeats this load.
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
    /// Order matters here: attach undo/redo tracking, build content for the selected device,
    /// publish it in the container, then activate the update handler and trigger an update.
    /// </summary>
    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
    {
        _undoRedoListener.Attach();
        
        var device = _businessStateMachineClient.GetSelectedDevice();

        var deviceTypeSpecificContent = GetDeviceTypeSpecificContent(device);

        // A new master view model is built on every selection rather than reused.
        var masterViewModel = new ViewModels.PeripheryMasterViewModel(_localization, _updateHandler,
            _popupService, _sinumerikPopupService, _dialogService, _textProvider, _commercialService, _technicalCompareService,
            deviceTypeSpecificContent);
        _masterViewModel.Content = masterViewModel;
        _masterViewModel.Refresh();
        
        // A new factory per selection binds persistence to the device that is currently selected.
        var persistenceFactory =
            new PersistenceFactory(device, _solutionGraph,  _motionControlAccessorProvider,
                _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService,
                _messenger);
        _updateHandler.Activate(masterViewModel, persistenceFactory, device);
        // Called after Activate so that it acts on the view model, factory and device just handed
        // to the handler.
        _updateHandler.UpdatedExternally();
    }

    /// <summary>
    /// Maps the device type id to its periphery content. Only "SinumerikOne" and "Sinumerik828D"
    /// are handled and any other id throws ArgumentException, so a new device type needs a case
    /// here.
    /// </summary>
    private IPeripheryContent GetDeviceTypeSpecificContent(Device device)
    {
        return device.DeviceTypeId switch
        {
            "SinumerikOne" => new PeripheryContentOne(_updateHandler, _localization),
            "Sinumerik828D" => new PeripheryContent828D(_updateHandler, _localization),
            _ => throw new ArgumentException()
        };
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
