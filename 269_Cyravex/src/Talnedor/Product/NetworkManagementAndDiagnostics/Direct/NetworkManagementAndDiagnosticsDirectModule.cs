/*
 * Plugs the network management and diagnostics direct-selection screen into the module system. The
 * constructor only stores the injected services. Initialize then builds one MasterViewModel from
 * most of them and registers it with the navigation manager under
 * "NetworkManagementAndDiagnosticsDirect". It also subscribes to events. A project-selected or
 * portal-selected state naming this module refreshes the view model, and an unselection tech
 * message naming it resets the view model. The same name string is used for registration and for
 * filtering events, so the two must stay equal.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Direct.ViewModels;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Direct;

/// <summary>
/// Prism module. The module loader constructs it through dependency injection and then calls
/// Initialize, so all wiring happens there and not in the constructor.
/// </summary>
public class NetworkManagementAndDiagnosticsDirectModule : IModule
{
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IPopupService _popupService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IDialogService _dialogService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IAppSettings _appSettings;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    /// <summary>
    /// Created once in Initialize. Every handler below acts on this single instance, so refresh and
    /// reset always reach the view model that was registered with navigation.
    /// </summary>
    private MasterViewModel? _mainViewModel;

    /// <summary>
    /// Stores each dependency as given and does no work. Navigation manager and application state
    /// machine are kept for the module itself; the rest are handed on to the view model.
    /// </summary>
    public NetworkManagementAndDiagnosticsDirectModule(INavigationManager navigationManager, IMessenger messenger, ITextAppComponent textAppComponent, ISolutionGraph solutionGraph, IProductService productService, IStateMachineClientApplication stateMachineClientApplication, IStateMachineClientBusiness stateMachineClientBusiness, IPopupService popupService, IDeviceFactoryService deviceFactoryService, IDialogService dialogService, IAppSettings appSettings, ILocaleAppComponent localeAppComponent, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService)
    {
        _navigationManager = navigationManager;
        _messenger = messenger;
        _textAppComponent = textAppComponent;
        _solutionGraph = solutionGraph;
        _productService = productService;
        _stateMachineClientApplication = stateMachineClientApplication;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _popupService = popupService;
        _deviceFactoryService = deviceFactoryService;
        _dialogService = dialogService;
        _appSettings = appSettings;
        _localeAppComponent = localeAppComponent;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
    }

    public bool Active { get; }

    public void Initialize()
    {
        // The view model is assigned before any subscription is made, so the handlers that use it
        // can only be reached after it exists.
        _mainViewModel = new MasterViewModel(_solutionGraph,
            _productService, _popupService,
            _stateMachineClientBusiness,
            _textAppComponent, _deviceFactoryService,
            _dialogService, _localeAppComponent,
            _appSettings,
            _textProvider,
            _commercialService,
            _technicalCompareService,
            _messenger,
            _groupService,
            _catalogInfosService,
            _accessoryTypeService,
            _statisticsService,
            _userSelectionService,
            _changeTrackingService,
            _waitingPopUpService);

        // The key must equal the name tested in IsThisModule, or navigation and event filtering
        // would point at different modules.
        _navigationManager.RegisterModule("NetworkManagementAndDiagnosticsDirect", _mainViewModel);

        // Both selected states, in a project or in the portal, lead to the same refresh. The
        // predicate drops states that name other modules.
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnSelected, state => IsThisModule(state.AppModule));
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnSelected, state => IsThisModule(state.AppModule));

        // Unselection arrives through the messenger as a tech message rather than as a state
        // machine state, with the same name filter.
        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnUnselected, message => IsThisModule(message.AppModule));
    }

    /// <summary>
    /// Uses string ==, which is an ordinal, case-sensitive match. For example,
    /// "networkmanagementanddiagnosticsdirect" would not match.
    /// </summary>
    private static bool IsThisModule(string moduleName)
    {
        return moduleName == "NetworkManagementAndDiagnosticsDirect";
    }

    /// <summary>
    /// Two overloads exist because each Subscribe call is typed to its own state class. The state
    /// object itself is not read.
    /// </summary>
    private void OnSelected(ModuleInPortalSelectedState obj)
    {
        _mainViewModel.Refresh();
    }

    private void OnSelected(ModuleInProjectSelectedState obj)
    {
        _mainViewModel.Refresh();
    }

    /// <summary>
    /// Leaving the module calls Reset, whereas entering it calls Refresh. Nothing from the message
    /// is used beyond the name filter.
    /// </summary>
    private void OnUnselected(AppModuleUnselectedTechMessage obj)
    {
        _mainViewModel.Reset();
    }
}
