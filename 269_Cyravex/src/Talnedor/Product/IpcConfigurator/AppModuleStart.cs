/*
 * Registers the IPC configurator as an application module. The constructor only stores injected
 * services; Initialize then creates one MasterViewModel, registers it for navigation under
 * "IpcConfigurator", adds the IPC rules provider and the IPC Dc24Volt calculator to their shared
 * registries, and subscribes to module selection states and the unselected message. Selecting the
 * module in a project or in the portal refreshes the view model, and unselecting it resets the
 * view model.
 */
#region using

using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Rules;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Configuration;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.IpcConfigurator.Core.Rules;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Platform.Factories;
using Cyravex.State;
using Cyravex.Talnedor.Product.IpcConfigurator.ViewModels;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;
using IpcDc24VoltCalculator = Cyravex.Talnedor.Product.IpcConfigurator.Core.Calculation.IpcDc24VoltCalculator;

#endregion

namespace Cyravex.Talnedor.Product.IpcConfigurator;

public class AppModuleStart : IModule
{
    private readonly IAppSettingsExtension _appSettingsExtension;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IClipboard _clipboard;
    private readonly ICommercialService _commercialService;
    private readonly IConfiguration _configuration;
    private readonly IDc24VoltCalculatorRepository _dc24VoltCalculatorRepository;
    private readonly IDialogService _dialogService;
    private readonly IProductDefinitionGraphService _graphService;
    private readonly IIpcService _ipcService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IPopupService _popupService;
    private readonly IPrintManager _printManager;
    private readonly IProductService _productService;
    private readonly IRulesManager _rulesManager;
    private readonly IFactory<ISolutionGraph> _solutionGraphFactory;
    private readonly ISolutionGraphRepairService _solutionGraphRepairService;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly ITextAppComponent _textAppComponent;
    /// <summary>
    /// Null until Initialize runs; the handlers use it without a null check, so they depend on
    /// Initialize having created it first.
    /// </summary>
    private MasterViewModel _masterViewModel;

    /// <summary>
    /// Only stores dependencies; nothing is registered or subscribed until Initialize is called.
    /// </summary>
    public AppModuleStart(INavigationManager navigationManager, IMessenger messenger,
        ISolutionGraphRepairService solutionGraphRepairService, IRulesManager rulesManager,
        IStateMachineClientApplication stateMachineClientApplication, IProductService productService,
        ILocaleAppComponent localeAppComponent,
        IIpcService ipcService, IAppSettingsExtension appSettingsExtension,
        IStateMachineClientBusiness stateMachineClientBusiness, IDialogService dialogService,
        IFactory<ISolutionGraph> solutionGraphFactory, ITextAppComponent textAppComponent, IPrintManager printManager,
        ICommercialService commercialService, IChangeTrackingService changeTrackingService, IPopupService popupService,
        IConfiguration configuration, IClipboard clipboard, IProductDefinitionGraphService graphService,
        IDc24VoltCalculatorRepository dc24VoltCalculatorRepository)
    {
        _navigationManager = navigationManager;
        _messenger = messenger;
        _solutionGraphRepairService = solutionGraphRepairService;
        _rulesManager = rulesManager;
        _stateMachineClientApplication = stateMachineClientApplication;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _ipcService = ipcService;
        _appSettingsExtension = appSettingsExtension;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _dialogService = dialogService;
        _solutionGraphFactory = solutionGraphFactory;
        _textAppComponent = textAppComponent;
        _printManager = printManager;
        _commercialService = commercialService;
        _changeTrackingService = changeTrackingService;
        _popupService = popupService;
        _configuration = configuration;
        _clipboard = clipboard;
        _graphService = graphService;
        _dc24VoltCalculatorRepository = dc24VoltCalculatorRepository;
    }

    /// <summary>
    /// The view model is created before registration and subscriptions, so any callback delivered
    /// afterwards finds _masterViewModel set.
    /// </summary>
    public void Initialize()
    {
        _masterViewModel = new MasterViewModel(_productService, _localeAppComponent, _ipcService, _appSettingsExtension,
            _stateMachineClientBusiness, _dialogService, _solutionGraphFactory, _textAppComponent, _printManager,
            _commercialService, _changeTrackingService, _popupService, _configuration, _clipboard, _graphService);

        // The same "IpcConfigurator" string is the navigation key and the filter in all three
        // subscriptions; if one copy differed, the matching handler would no longer fire for this
        // module.
        _navigationManager.RegisterModule("IpcConfigurator", _masterViewModel);
        // Adds this module's rules provider and Dc24Volt calculator to the shared rules manager
        // and calculator repository; the calculator also uses the IPC service.
        _rulesManager.Add(new IpcConfiguratorRulesProvider(_productService));
        _dc24VoltCalculatorRepository.Add(new IpcDc24VoltCalculator(_ipcService, _productService));

        // Both selection states go through RefreshViewModel, so selecting the module from a
        // project or from the portal refreshes the view model the same way; the predicate limits
        // delivery to this module.
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState,
            state => state.AppModule == "IpcConfigurator");
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState,
            state => state.AppModule == "IpcConfigurator");
        // Unselection arrives as a messenger message rather than a state-machine state and leads
        // to Reset instead of Refresh.
        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
            message => message.AppModule == "IpcConfigurator");
    }

    /// <summary>
    /// Checks the module name again inside the handler, so the reset happens only for
    /// "IpcConfigurator" however the method is reached.
    /// </summary>
    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        if (message.AppModule == "IpcConfigurator")
        {
            _masterViewModel.Reset();
        }
    }

    /// <summary>
    /// Both handlers take ApplicationModuleSelectedState, a type both subscribed state types can be
    /// passed as, and forward only the module name.
    /// </summary>
    private void OnModuleInPortalSelectedState(ApplicationModuleSelectedState state)
        => RefreshViewModel(state.AppModule);

    private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
        => RefreshViewModel(state.AppModule);

    /// <summary>
    /// Refreshes only when the name is "IpcConfigurator"; any other name is ignored.
    /// </summary>
    private void RefreshViewModel(string appModule)
    {
        if (appModule == "IpcConfigurator")
        {
            _masterViewModel.Refresh();
        }
    }
}
