/*
 * Hosts the IPC configurator page for Sinumerik devices in the navigation shell and fills it
 * according to the selected device type. Initialize creates one MasterContainerViewModel,
 * registers it with the navigation manager under the module name and registers the module's app
 * states. The container uses IsVisible as its visibility check, which loads the device's filter
 * software model and offers the page only when a PPU is selected. Selecting the module attaches
 * the undo/redo listener, builds a device-specific IPC view model, places it in the container and
 * activates the update handler with it, a persistence factory and the device. Unselecting detaches
 * the listener and resets the container, undoing the selection steps.
 */
using System;
using System.Collections.Generic;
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
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.IPC.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.IPC.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;


/// <summary>
/// Data holder for one IPC entry with its Id, integrated-panel flag, Mlfb string and an accessory
/// list that starts empty rather than null.
/// </summary>
class IpcHelper
{
    public Guid Id { get; set; }
    public bool HasIntegratedPanel { get; set; }
    public string Mlfb { get; set; }
    public List<string> Accessories { get; set; } = new();
}

/// <summary>
/// Wraps a list of IpcHelper entries, and the list starts empty, so a fresh instance holds no
/// entries instead of a null list.
/// </summary>
class IpcModel
{
    public List<IpcHelper> Ipcs { get; set; } = new();
}

/// <summary>
/// Sealed data holder for an IPC with its accessories and its ForBasicDeviceTypes list; every
/// string and list member starts non-null, as an empty string or an empty list.
/// </summary>
public sealed class IpcWithAccessories
{
    public bool HasIntegratedPanel { get; set; }
    public string Mlfb { get; set; } = string.Empty;
    public List<string> Accessories { get; set; } = new();
    public List<string> ForBasicDeviceTypes { get; set; } = new();
}

public class SinumerikIPCModule : SinumerikModuleBase
{
    private readonly IStateMachineClientApplication _applicationStateMachineClient;
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly ILocalizationService _localization;
    private readonly IMessenger _messenger;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IDialogService _dialogService;
    private readonly Text.ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService _technicalCompareService;
    private readonly INavigationManager _navigationManager;
    private readonly IPopupService _popupService;
    private readonly ISinumerikPopupService _sinumerikPopupService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
    /// <summary>
    /// Both are built in the constructor, with the listener constructed around this same update
    /// handler and the change tracking service; the listener is attached on selection and detached
    /// on unselection.
    /// </summary>
    private readonly UndoRedoListener _undoRedoListener;
    private readonly UpdateHandler _updateHandler;
    private readonly ISinumerikDataProviderFactory _dataProviderFactory;


    /// <summary>
    /// Created once by InitConfigurator and then reused, so it is null until Initialize has run;
    /// its Content is replaced on every selection and the container is reset on unselection.
    /// </summary>
    private MasterContainerViewModel _masterViewModel;

    public SinumerikIPCModule(IMessenger messenger,
        IStateMachineClientApplication applicationStateMachineClient,
        IStateMachineClientBusiness businessStateMachineClient,
        INavigationManager navigationManager,
        IProductService productService,
        ISolutionGraph solutionGraph,
        IChangeTrackingService changeTrackingService,
        ISolutionGraphAppComponent solutionGraphAppComponent,
        IPopupService popupService, IStructuredContextService structuredContextService,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        IDialogService dialogService,
        Text.ITextProvider<string> textProvider,
        ICommercialService commercialService,
        Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService technicalCompareService)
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
        // These five helpers are created here rather than injected; the popup service and the data
        // provider factory both receive this module's own localization instance, so _localization
        // must be assigned before them.
        _localization = new LocalizationService();
        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);
        _popupService = popupService;
        _sinumerikPopupService = new SinumerikPopupService(popupService, _localization, structuredContextService);
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localization);

    }

    /// <summary>
    /// Serves as the navigation registration key and as the match in IsThisModule, so changing it
    /// changes both together.
    /// </summary>
    private static string ApplicationModuleName => "SinumerikIPCConfigurator";
        

    /// <summary>
    /// The null check keeps a single container across repeated calls, while the registration with
    /// the navigation manager runs on every call.
    /// </summary>
    private void InitConfigurator(INavigationManager navigationManager)
    {
        if (_masterViewModel == null)
        {
            // IsVisible is passed in as the container's visibility predicate, so the PPU check
            // below decides whether the page is offered for a device.
            _masterViewModel = new MasterContainerViewModel(ApplicationModuleName, IsVisible);
        }
        navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
    }

    public override void Initialize()
    {
        InitConfigurator(_navigationManager);
        RegisterAppStates(_applicationStateMachineClient,   _messenger);
    }

    protected override bool IsThisModule(string messageAppModule)
    {
        // String == is an ordinal, case-sensitive comparison, so only the exact module name
        // matches.
        return messageAppModule == ApplicationModuleName;
    }

    protected override bool IsVisible(Device device)
    {
        // A new persistence factory is built on every call. The page counts as visible only when
        // the loaded filter software model has a SelectedPpu; for example, a device with no PPU
        // chosen yet returns false.
        var factory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService, _messenger);

        return factory.CreatePersistence(device.DeviceTypeId).LoadFilterSoftwareModel().SelectedPpu != null;
    }

    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
    {
        // The listener is attached first so undo/redo tracking is in place before new content is
        // loaded; OnAppModuleUnselectedTechMessage detaches it again.
        _undoRedoListener.Attach();
        var device = _businessStateMachineClient.GetSelectedDevice();

        var deviceTypeId = device.DeviceTypeId;

        // Only SinumerikOne and Sinumerik828D get an IPC view model here. Any other DeviceTypeId,
        // such as SinumerikMc, throws a parameterless ArgumentException after the listener has
        // already been attached.
        switch (deviceTypeId)
        {
            case "SinumerikOne":
                ISinumerikOneDataProvider dataProviderOne = _dataProviderFactory.CreateSinumerikOneDataProvider();
                var ipcMasterViewModel = new IPCMasterViewModel(_updateHandler, _localization, dataProviderOne, _popupService, _sinumerikPopupService, _dialogService, _textProvider, _commercialService, _technicalCompareService, GenericJsonLoader.Static);
                // Content is set and refreshed before the update handler is activated, so the
                // handler is given the same view model the container now shows.
                _masterViewModel.Content = ipcMasterViewModel;
                _masterViewModel.Refresh();
                var factory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService, _messenger);
                // Activate hands the handler the view model, a fresh persistence factory and the
                // device, and UpdatedExternally is called only after that, on the activated
                // handler.
                _updateHandler.Activate(ipcMasterViewModel, factory, device);
                _updateHandler.UpdatedExternally();
                break;
            case "Sinumerik828D":
                // Same steps as the SinumerikOne branch, but with the 828D data provider and the
                // IpcMasterViewModel type.
                ISinumerik828DDataProvider dataProviderOneNX = _dataProviderFactory.CreateSinumerik828DDataProvider();
                var ipcMasterViewModelNx = new IpcMasterViewModel(_updateHandler, _localization, dataProviderOneNX, _popupService, _sinumerikPopupService, _dialogService, _textProvider, _commercialService, _technicalCompareService, GenericJsonLoader.Static);
                _masterViewModel.Content = ipcMasterViewModelNx;
                _masterViewModel.Refresh();
                var factoryNx = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localization, _solutionGraphAppComponent, _productService, _messenger);
                _updateHandler.Activate(ipcMasterViewModelNx, factoryNx, device);
                _updateHandler.UpdatedExternally();
                break;
            default:
                throw new ArgumentException();

        }
    }

    protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        // Reverses the selection steps by detaching the listener and resetting the container,
        // which stays that way until the next selection sets new Content.
        _undoRedoListener.Detach();
        _masterViewModel.Reset();
    }

}
