/*
 * Plugs the CNC software configurator into the selection tool. The constructor builds this
 * module's own localization, data provider factory, update handler, undo-redo listener and
 * Sinumerik popup wrapper around the injected services. Initialize registers one shared
 * MasterContainerViewModel with the navigation manager and hooks the application states. When the
 * module is selected, a master view model matching the selected device's type is created and
 * placed into that container. The same view model goes to the update handler together with a fresh
 * PersistenceFactory. On unselection the listener detaches and the container is reset, and
 * visibility depends on whether a PPU is selected in the device's filter software model.
 */
using Cyravex.Base.Prism.SelectionTool;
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
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.CncSoftware.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.CncSoftware.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware;

public class SinumerikCncSoftwareModule : SinumerikModuleBase {
    private readonly IStateMachineClientApplication _applicationStateMachineClient;
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly ILocalizationService _localization;
    private readonly IMessenger _messenger;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly INavigationManager _navigationManager;
    private readonly ISinumerikPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
    private readonly UndoRedoListener _undoRedoListener;
    private readonly UpdateHandler _updateHandler;
    /// <summary>
    /// Created lazily in InitConfigurator and kept for the module's lifetime. Only its Content
    /// changes per selection, and Reset is called on it at unselection. It is not readonly because
    /// it is assigned outside the constructor.
    /// </summary>
    private MasterContainerViewModel _masterViewModel;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _basePopupService;
    private readonly ISinumerikDataProviderFactory _dataProviderFactory;

        public SinumerikCncSoftwareModule(IMessenger messenger, IStateMachineClientApplication applicationStateMachineClient,
        IStateMachineClientBusiness businessStateMachineClient, INavigationManager navigationManager, IProductService productService,
        ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, ISolutionGraphAppComponent solutionGraphAppComponent,
        IPopupService popupService, IStructuredContextService structuredContextService,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        IDialogService dialogService, IPopupService basePopupService)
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
        _basePopupService = basePopupService;

        // Localization and the data provider factory are created here rather than injected, so
        // each module instance has its own. The factory gets the same localization instance that
        // the view models later receive.
        _localization = new LocalizationService();
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider,
            _localization);

        // The undo-redo listener gets this same handler and the change-tracking service. It only
        // starts and stops through Attach and Detach in the selection handlers below.
        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);

        // Two popup services arrive. popupService is only wrapped here, while basePopupService is
        // stored unwrapped and passed to the view models alongside, or instead of, the wrapper.
        _popupService = new SinumerikPopupService(popupService, _localization, structuredContextService);
    }

    private static string ApplicationModuleName => "SinumerikCncSoftwareConfigurator";

    /// <summary>
    /// Creates the container on the first call only and reuses it afterwards, but registers it with
    /// the navigation manager on every call. IsVisible is handed over as a callback, so visibility
    /// is decided per device when the container asks.
    /// </summary>
    private void InitConfigurator(INavigationManager navigationManager) {
        if (_masterViewModel == null) {
            _masterViewModel = new MasterContainerViewModel(ApplicationModuleName, IsVisible);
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
    /// Builds a new PersistenceFactory on each call and loads the filter software model through the
    /// persistence for the device's type id. A model whose SelectedPpu is null hides the module;
    /// any selected PPU shows it.
    /// </summary>
    protected override bool IsVisible(Device device) {
        var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider,
                            _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService, _messenger);
        var ppu = persistenceFactory.CreatePersistence(device.DeviceTypeId).LoadFilterSoftwareModel().SelectedPpu;
        return ppu != null;
    }

    /// <summary>
    /// Attach comes first so undo-redo events are listened to while this module is active; the
    /// unselection handler detaches again.
    /// </summary>
    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state) {
        _undoRedoListener.Attach();
        var device = _businessStateMachineClient.GetSelectedDevice();

        MasterViewModelBase masterViewModel;

        // One data provider per selection, created for the device type id; despite the variable's
        // name it is passed to all three view model branches.
        var dataProviderMc = _dataProviderFactory.CreateSinumerikDataProvider(device.DeviceTypeId);

        var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider,
            _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService, _messenger);

        // Only three device type ids are accepted; any other id throws an ArgumentException
        // without a message before the container or the update handler is touched.
        switch (device.DeviceTypeId) {
            case "SinumerikMc":
               // The SinumerikMc view model is the only one here that takes the Sinumerik popup
               // wrapper in addition to the base popup service.
               masterViewModel = new Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.CncSoftware.ViewModels.MasterViewModel(_localization, _updateHandler, _popupService, _dialogService, _basePopupService, dataProviderMc);

                break;
            case "SinumerikOne":
                masterViewModel = new CncSoftwareMasterViewModel(_localization, _updateHandler, _dialogService, _basePopupService, dataProviderMc);
                break;
            case "Sinumerik828D":
                // The 828D branch also builds its own filter loader and hands it to its view
                // model.
                var cncSoftwareFilterLoader = new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure.CncSoftwareFilterLoader();
                masterViewModel = new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.ViewModels.CncSoftwareMasterViewModel(dataProviderMc, _localization, _updateHandler,
                _dialogService, _basePopupService, cncSoftwareFilterLoader);
                break;
            default:
                throw new ArgumentException();
        }

        // The new view model replaces the container's content and the container refreshes. The
        // same instance then goes to the update handler with the persistence factory and device,
        // and UpdatedExternally is raised only after that Activate call.
        _masterViewModel.Content = masterViewModel;
        _masterViewModel.Refresh();
        _updateHandler.Activate(masterViewModel, persistenceFactory, device);
        _updateHandler.UpdatedExternally();
    }

    /// <summary>
    /// Mirrors selection: listening stops and the shared container is reset, while the container
    /// itself is not unregistered here.
    /// </summary>
    protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message) {
        _undoRedoListener.Detach();
        _masterViewModel.Reset();
    }
}
