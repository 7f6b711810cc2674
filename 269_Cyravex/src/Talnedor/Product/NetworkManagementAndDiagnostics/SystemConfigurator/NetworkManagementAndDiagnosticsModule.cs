/*
 * Wires one configurator screen into a Prism-style module host. The constructor only stores the
 * injected services. Initialize must run before any of the view model's other members are used: it
 * builds a single MasterViewModel from those services and registers it with the navigation manager
 * under a fixed module name. It then listens for application states and a messenger message that
 * carry that same name. Selecting the module, in a project or in the portal, refreshes the view
 * model, and unselecting it resets it, so one instance is reused across visits.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator;

/// <summary>
/// The module holds no state of its own beyond the stored services and the view model created in
/// Initialize.
/// </summary>
public class NetworkManagementAndDiagnosticsModule : IModule
{
    /// <summary>
    /// These services are not used by the module itself; they are stored so Initialize can hand
    /// them on to the view model.
    /// </summary>
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly ICommercialService _commercialService;
    private readonly IDialogService _dialogService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;

    /// <summary>
    /// Stays null until Initialize runs; every handler below dereferences it, so they depend on
    /// Initialize having completed.
    /// </summary>
    private ViewModels.MasterViewModel _mainViewModel;

    #region constructor

    /// <summary>
    /// Only stores its arguments; no service is called here, so construction has no side effects
    /// and the real setup is deferred to Initialize.
    /// </summary>
    public NetworkManagementAndDiagnosticsModule(
        INavigationManager navigationManager,
        IMessenger messenger,
        IChangeTrackingService changeTrackingService,
        ITextAppComponent textAppComponent,
        ISolutionGraph solutionGraph,
        ICommercialService commercialService,
        IInfoWaitingPopUpService waitingPopUpService,
        IProductService productService,
        ILocaleAppComponent localeAppComponent,
        IDialogService dialogService,
        IStateMachineClientApplication stateMachineClientApplication,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IUserSelectionService userSelectionService,
        IDeviceFactoryService deviceFactoryService,
        IPopupService popupService,
        IAppSettings appSettings,
        ITextProvider<string> textProvider,
        ITechnicalCompareService technicalCompareService,
        IGroupService groupService,
        ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService)
    {
        _navigationManager = navigationManager;
        _messenger = messenger;
        _changeTrackingService = changeTrackingService;
        _textAppComponent = textAppComponent;
        _solutionGraph = solutionGraph;
        _commercialService = commercialService;
        _waitingPopUpService = waitingPopUpService;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _dialogService = dialogService;
        _stateMachineClientApplication = stateMachineClientApplication;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _userSelectionService = userSelectionService;
        _deviceFactoryService = deviceFactoryService;
        _popupService = popupService;
        _appSettings = appSettings;
        _textProvider = textProvider;
        _technicalCompareService = technicalCompareService;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
    }

    #endregion constructor

    public bool Active { get; }

    /// <summary>
    /// The order of steps matters: the view model is created first, so it already exists when it is
    /// registered and before any subscription can call a handler that uses it.
    /// </summary>
    public void Initialize()
    {
        _mainViewModel = new ViewModels.MasterViewModel(
            _userSelectionService,
            _stateMachineClientBusiness,
            _changeTrackingService,
            _textAppComponent,
            _commercialService,
            _waitingPopUpService,
            _localeAppComponent,
            _dialogService,
            _productService,
            _solutionGraph,
            _deviceFactoryService,
            _popupService,
            _appSettings,
            _textProvider,
            _technicalCompareService,
            _messenger,
            _groupService,
            _catalogInfosService, 
            _accessoryTypeService,
            _statisticsService, 
            _waitingPopUpService);

        // This registration key must match the string in IsThisModule below; changing one without
        // the other would leave the module registered but never refreshed or reset.
        _navigationManager.RegisterModule(
            "NetworkManagementAndDiagnosticsConfigurator",
            _mainViewModel);

        // The filter drops states meant for other modules, so only selections whose AppModule
        // equals this module's name reach OnSelected; the overload taking
        // ModuleInProjectSelectedState is the one bound here.
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(
            OnSelected,
            state => IsThisModule(state.AppModule));

        // Portal selection is handled the same way as project selection, so both entry points end
        // in a Refresh.
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(
            OnSelected,
            state => IsThisModule(state.AppModule));

        // Unselection arrives as a messenger message rather than a state-machine state, but it is
        // filtered on the same module name.
        _messenger.Subscribe<AppModuleUnselectedTechMessage>(
            OnUnselected,
            message => IsThisModule(message.AppModule));

        // The return ends the method body so the local function can follow; the local function is
        // still in scope for the lambdas above.
        return;

        // Plain string equality, so a null or differently cased name never matches.
        static bool IsThisModule(string moduleName)
        {
            return moduleName == "NetworkManagementAndDiagnosticsConfigurator";
        }
    }

    #region private member methods

    private void OnSelected(ModuleInPortalSelectedState obj)
    {
        _mainViewModel.Refresh();
    }

    /// <summary>
    /// Both OnSelected overloads do the same thing; each one exists only so its state type can be
    /// used as a subscription target.
    /// </summary>
    private void OnSelected(ModuleInProjectSelectedState obj)
    {
        _mainViewModel.Refresh();
    }

    /// <summary>
    /// Reset is called rather than discarding the view model, because the same instance stays
    /// registered with the navigation manager.
    /// </summary>
    private void OnUnselected(AppModuleUnselectedTechMessage obj)
    {
        _mainViewModel.Reset();
    }

    #endregion private member methods
}
