/*
 * Makes the configurator available to the application as a Prism module. Initialize builds one
 * main view model from the injected services and registers it with the navigation manager under
 * "IwlanConfigurator". It also registers a repair callback with the solution graph repair service.
 * It then subscribes to two kinds of event. Selecting the module in a project or portal refreshes
 * the view model, and a technical unselect message resets it. Each handler acts only when the
 * event names this module, and all of them depend on Initialize having created the view model
 * first.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.IWlanConfigurator;

/// <summary>
/// The primary constructor only captures the injected services into readonly fields; nothing is
/// created or subscribed until Initialize runs.
/// </summary>
public class IwlanConfiguratorModule(INavigationManager navigationManager, IMessenger messenger,
    IChangeTrackingService changeTrackingService, ITextAppComponent textAppComponent, ISolutionGraph solutionGraph,
    ICommercialService commercialService, IInfoWaitingPopUpService? waitingPopUpService,
    IProductService productService, ILocaleAppComponent localeAppComponent, IDialogService dialogService,
    IStateMachineClientApplication stateMachineClientApplication,
    IStateMachineClientBusiness stateMachineClientBusiness, IUserSelectionService userSelectionService,
    IPopupService popupService, ISolutionGraphRepairService solutionGraphRepairService,
    IAppSettings appSettings, IProductSpecificService productSpecificService, ITextProvider<string> textProvider,
    ITechnicalCompareService technicalCompareService, IGroupService groupService,
    ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, 
    IStatisticsService statisticsService, IDeviceFactoryService deviceFactoryService) : IModule
{
    #region Fields

    private readonly IStateMachineClientBusiness _businessStateMachineClient = stateMachineClientBusiness;
    private readonly IChangeTrackingService _changeTrackingService = changeTrackingService;
    private readonly ICommercialService _commercialService = commercialService;
    private readonly ILocaleAppComponent _localeAppComponent = localeAppComponent;
    private readonly IDialogService _dialogService = dialogService;
    private readonly IMessenger _messenger = messenger;
    private readonly INavigationManager _navigationManager = navigationManager;
    private readonly IProductService _productService = productService;
    private readonly ISolutionGraph _solutionGraph = solutionGraph;
    private readonly IStateMachineClientApplication _stateMachineClientApplication = stateMachineClientApplication;
    private readonly ITextAppComponent _textAppComponent = textAppComponent;
    /// <summary>
    /// The waiting popup service is the only dependency declared nullable, and it is handed to the
    /// view model as it is.
    /// </summary>
    private readonly IInfoWaitingPopUpService? _waitingPopUpService = waitingPopUpService;
    private readonly IUserSelectionService _userSelectionService = userSelectionService;
    private readonly IPopupService _popupService = popupService;
    private readonly ISolutionGraphRepairService _solutionGraphRepairService = solutionGraphRepairService;
    private readonly IAppSettings _appSettings = appSettings;
    private readonly IProductSpecificService _productSpecificService = productSpecificService;
    private readonly ITextProvider<string> _textProvider = textProvider;
    private readonly ITechnicalCompareService _technicalCompareService = technicalCompareService;
    private readonly IGroupService _groupService = groupService;
    private readonly ICatalogInfosService _catalogInfosService = catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService = accessoryTypeService;
    private readonly IStatisticsService _statisticsService = statisticsService;
    private readonly IDeviceFactoryService _deviceFactoryService = deviceFactoryService;

    /// <summary>
    /// This stays null until Initialize assigns it; both event handlers read it afterwards.
    /// </summary>
    private IwlanConfiguratorMainViewModel? _mainViewModel;

    #endregion

    #region Methods

    /// <summary>
    /// The comparison is exact and case-sensitive, so "iwlanConfigurator" would not match. The
    /// literal has to stay the same as the navigation key registered in Initialize.
    /// </summary>
    private static bool IsThisModule(string appModule) => appModule == "IwlanConfigurator";

    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        // The null-forgiving access relies on Initialize having set the view model, which happens
        // before this handler is subscribed.
        if (IsThisModule(message.AppModule))
            _mainViewModel!.Reset();
    }

    private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
    {
        if (!IsThisModule(state.AppModule))
            return;

        // A null view model simply skips the refresh instead of throwing.
        _mainViewModel?.Refresh();
    }

    public void Initialize()
    {
        _mainViewModel = new IwlanConfiguratorMainViewModel(_dialogService, _waitingPopUpService, _textAppComponent,
            _localeAppComponent, _businessStateMachineClient, _changeTrackingService, _commercialService,
            _productService, _solutionGraph, _userSelectionService, _popupService, _appSettings,
            _productSpecificService, _textProvider, _technicalCompareService, _messenger,
            _businessStateMachineClient, _groupService, _catalogInfosService, _accessoryTypeService,
            _statisticsService, _deviceFactoryService);
            
        // This key must be the same string that IsThisModule checks, or selection events would
        // never reach this module's view model.
        _navigationManager.RegisterModule("IwlanConfigurator", _mainViewModel);
        _solutionGraphRepairService.Regist(IwlanRepairer.Repair);
        
        // One handler serves both project and portal selection. The subscription filter and the
        // handler's own check both limit it to this module.
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectOrPortalSelectedState,
            state => IsThisModule(state.AppModule));
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectOrPortalSelectedState,
            state => IsThisModule(state.AppModule));
        // Subscribing only after the view model exists keeps the reset in the unselect handler
        // from finding a null field.
        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
    }

    #endregion
}
