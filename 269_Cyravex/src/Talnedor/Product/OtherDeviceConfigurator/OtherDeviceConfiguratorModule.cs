/*
 * Plugs the other-device configurator into the application as a Prism module. Initialize builds
 * one MasterViewModel from the injected services and registers it with the navigation manager
 * under "OtherDeviceConfigurator". It then wires state and message subscriptions filtered to that
 * name. Selecting the module in a project or in the portal refreshes the view model, and the
 * unselected message resets it. Both handlers dereference the view model, so they rely on
 * Initialize having assigned it first.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Talnedor.Product.OtherDeviceConfigurator.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator;

public class OtherDeviceConfiguratorModule : IModule
{
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IDialogService _dialogService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IProductService _productService;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly ISafetyEvaluationPluginLocator _locator;
    private readonly IPluginRepository _pluginRepository;

    /// <summary>
    /// Null until Initialize runs; both handlers use the null-forgiving operator on it and depend
    /// on that assignment.
    /// </summary>
    private MasterViewModel? _masterViewModel;

    public OtherDeviceConfiguratorModule(INavigationManager navigationManager,
                                         IMessenger messenger,
                                         IStateMachineClientApplication stateMachineClientApplication,
                                         IChangeTrackingService changeTrackingService,
                                         IDialogService dialogService,
                                         IStateMachineClientBusiness stateMachineClientBusiness,
                                         IProductService productService,
                                         ILocaleAppComponent localeAppComponent,
                                         ISolutionGraph solutionGraph,
                                         ISafetyEvaluationPluginLocator locator,
                                         IPluginRepository pluginRepository)
    {
        _navigationManager = navigationManager;
        _messenger = messenger;
        _stateMachineClientApplication = stateMachineClientApplication;
        _changeTrackingService = changeTrackingService;
        _dialogService = dialogService;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _solutionGraph = solutionGraph;
        _locator = locator;
        _pluginRepository = pluginRepository;
    }

    /// <summary>
    /// The view model is created and registered before any subscription is added, so no handler can
    /// fire while the field is still null.
    /// </summary>
    public void Initialize()
    {
        _masterViewModel = new MasterViewModel(_changeTrackingService, _dialogService, _productService,
            _stateMachineClientBusiness, _localeAppComponent, _solutionGraph, _locator, null, _pluginRepository);

        _navigationManager.RegisterModule("OtherDeviceConfigurator", _masterViewModel);

        // Project and portal selection states both route to the same handler; the filter keeps
        // selections of other modules from reaching it.
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnSelected, state => state.AppModule == "OtherDeviceConfigurator");
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnSelected, state => state.AppModule == "OtherDeviceConfigurator");
        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == "OtherDeviceConfigurator");
    }

    /// <summary>
    /// Reset runs only for this module's name, the same test the subscription filter already
    /// applies.
    /// </summary>
    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        if (message.AppModule == "OtherDeviceConfigurator") _masterViewModel!.Reset();
    }

    private void OnSelected(ApplicationModuleSelectedState state)
    {
        RefreshViewModel(state.AppModule);
    }

    /// <summary>
    /// Any other module name returns without touching the view model; for this module, Refresh is
    /// called on each selection state received.
    /// </summary>
    private void RefreshViewModel(string appModuleName)
    {
        if (appModuleName != "OtherDeviceConfigurator") return;

        _masterViewModel!.Refresh();
    }
}
