/*
 * Plugs the documentation configurator into the selection tool for SinumerikOne and Sinumerik828D
 * devices. The constructor builds the module's own localization, data provider factory, update
 * handler and undo-redo listener. Initialize creates and registers a single
 * MasterContainerViewModel and hooks the application states. On selection, a view model factory
 * for the device's type builds the master view model, which becomes the container content and goes
 * with a new PersistenceFactory to the update handler. Unselection detaches the listener and
 * resets the container, and visibility depends on a selected PPU.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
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
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation;

public class SinumerikDocumentationModule : SinumerikModuleBase {
    private readonly UndoRedoListener _undoRedoListener;
    private readonly IUpdateHandler _updateHandler;
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly IMessenger _messenger;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IProductService _productService;
    private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientApplication _applicationStateMachineClient;
    private readonly INavigationManager _navigationManager;
    private readonly ISinumerikDataProviderFactory _dataProviderFactory;
    private readonly ILocalizationService _localizationService;
    private MasterContainerViewModel _masterViewModel;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    
    /// <summary>
    /// The injected popup service is kept unwrapped and goes straight to the view model factories
    /// together with the dialog service.
    /// </summary>
    public SinumerikDocumentationModule(
            IChangeTrackingService changeTrackingService,
            IStateMachineClientBusiness businessStateMachineClient,
            IMotionControlAccessorProvider motionControlAccessorProvider,
            IProductService productService,
            ISolutionGraphAppComponent solutionGraphAppComponent,
            ISolutionGraph solutionGraph,
            IMessenger messenger,
            IStateMachineClientApplication applicationStateMachineClient,
            INavigationManager navigationManager,
            IDialogService dialogService,
            IPopupService popupService)
        {
        _businessStateMachineClient = businessStateMachineClient;
        _messenger = messenger;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _productService = productService;
        _solutionGraphAppComponent = solutionGraphAppComponent;
        _solutionGraph = solutionGraph;
        _applicationStateMachineClient = applicationStateMachineClient;
        _navigationManager = navigationManager;
        _dialogService = dialogService;
        _popupService = popupService;

        _localizationService = new LocalizationService();
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider,
            _localizationService);

        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);
    }

    private static string ApplicationModuleName => "SinumerikDocumentationConfigurator";

    public override void Initialize() {
        InitConfigurator(_navigationManager);
        RegisterAppStates(_applicationStateMachineClient, _messenger);
    }

    protected override bool IsThisModule(string messageAppModule) {
        return messageAppModule == ApplicationModuleName;
    }

    /// <summary>
    /// Listening is attached first. If no view model comes back, the method returns before the
    /// container content, Refresh or the update handler are touched, so the container keeps its
    /// current content.
    /// </summary>
    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state) {
        _undoRedoListener.Attach();
        var device = _businessStateMachineClient.GetSelectedDevice();

        var masterViewModel = GetMasterViewModel(device);
        if (masterViewModel == null) {
            return;
        }

        _masterViewModel.Content = masterViewModel;
        _masterViewModel.Refresh();

        var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider,
            _dataProviderFactory, _localizationService, _solutionGraphAppComponent, _productService, _messenger);
        _updateHandler.Activate(masterViewModel, persistenceFactory, device);
        _updateHandler.UpdatedExternally();
    }

    /// <summary>
    /// Each device type gets its own DocumentationLoader and ViewModelFactory, built anew on every
    /// call. The factory's Master receives the device type id, and the nullable result is checked
    /// by the caller.
    /// </summary>
    private MasterViewModelBase? GetMasterViewModel(Device device) {

        switch (device.DeviceTypeId) {

            // The SinumerikOne types resolve through the imported namespaces. The 828D types share
            // their simple names and are therefore written fully qualified.
            case "SinumerikOne":
                var documentationLoaderOne = new DocumentationLoader();
                var viewModelFactoryOne = new ViewModelFactory(_localizationService,
                _updateHandler, _dialogService, _popupService,
                documentationLoaderOne);
                return viewModelFactoryOne.Master(device.DeviceTypeId);

            case "Sinumerik828D":
                var documentationLoader828D = new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Documentation.Structure.DocumentationLoader();
                var viewModelFactory = new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Documentation.ViewModels.ViewModelFactory(_localizationService,
                _updateHandler, _dialogService, _popupService,
                documentationLoader828D);
                return viewModelFactory.Master(device.DeviceTypeId);

            default:
                // Any other id throws. The second argument of ArgumentException is the parameter
                // name, so the device type id ends up there and not in the message.
                throw new ArgumentException("Invalid device type", device.DeviceTypeId);
        }
    }

    protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message) {
        _undoRedoListener.Detach();
        _masterViewModel.Reset();
    }

    /// <summary>
    /// The container is created once and reused, while registration with the navigation manager
    /// happens on every call. IsVisible becomes the container's visibility callback.
    /// </summary>
    private void InitConfigurator(INavigationManager navigationManager) {
        if (_masterViewModel == null) {
            _masterViewModel = new MasterContainerViewModel(ApplicationModuleName, IsVisible);
        }

        navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
    }

    /// <summary>
    /// A new PersistenceFactory is built per call. The PPU is read through CreatePersistenceOne for
    /// every device type rather than through a persistence chosen by type id, and the module is
    /// visible only when SelectedPpu is not null.
    /// </summary>
    protected override bool IsVisible(Device device) {

        var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider,
            _dataProviderFactory, _localizationService, _solutionGraphAppComponent, _productService, _messenger);

        var ppu = persistenceFactory.CreatePersistenceOne().LoadFilterSoftwareModel().SelectedPpu;
        return ppu != null;
    }
}
