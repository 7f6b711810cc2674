/*
 * Registers the modular device configurator with the host. The constructor stores the injected
 * services and attaches four print providers to the print manager. Initialize then builds the
 * single MasterViewModel, registers it with the navigation manager under one fixed name, and
 * subscribes to application states and messages. Entering the module in a project or in the portal
 * refreshes the view model, and an AppModuleUnselectedTechMessage for the module resets it. The
 * fixed name is the shared key for navigation, for the view model and for every subscription
 * filter. The view model field stays null until Initialize runs, so the handlers depend on
 * Initialize having been called first.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Printing;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;
using IProductService = Cyravex.Business.SelectionTool.Services.IProductService;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2;

public class ModularDeviceConfiguratorModule2 : IModule
{
    /// <summary>
    /// Used as the navigation key, as the name handed to the MasterViewModel and as the filter
    /// value in RegisterApplication, so changing it changes all three together. States or messages
    /// still carrying the old name would then no longer reach this module.
    /// </summary>
    private const string Mdc2NavigationDescriptorName = "ModularDeviceConfigurator";

    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IAppSettings _appSettings;
    /// <summary>
    /// Not readonly because it is created in Initialize rather than in the constructor. It is null
    /// until then, and the Refresh and Reset handlers would throw if they were invoked before it is
    /// set.
    /// </summary>
    private MasterViewModel _modularDeviceConfiguratorMasterViewModel;
    private readonly IClipboard _clipboard;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly Cyravex.Base.Services.IRuleEngineService _ruleEngineService;
    private readonly Cyravex.Text.ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService
        _technicalCompareService;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly ISessionDeprecatedDeviceTypeVisualizationService _deprecatedDeviceTypeVisualizationService;
    private readonly IPluginModuleIconProvider _iconProvider;
    private readonly IPluginGraphAccessorFactory _accessorFactory;

    /// <summary>
    /// Only the fields are kept. printManager, configuration and equipmentIdentifierService are
    /// used solely by the print providers built here and are not stored.
    /// </summary>
    public ModularDeviceConfiguratorModule2(INavigationManager navigationManager, Cyravex.Messaging.IMessenger messenger,
        IStateMachineClientApplication stateMachineClientApplication, IPrintManager printManager,
        IConfiguration configuration, IDialogService dialogService, IPopupService popupService, IClipboard clipboard,
        ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
        IProductService productService, ISolutionGraph solutionGraph,
        IEquipmentIdentifierService equipmentIdentifierService,
        IDeviceFactoryService deviceFactoryService,
        Cyravex.Base.Services.IRuleEngineService ruleEngineService, Cyravex.Text.ITextProvider<string> textProvider,
        ICommercialService commercialService,
        Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService technicalCompareService,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IGroupService groupService,
        ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService,
        IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService,
        IInfoWaitingPopUpService waitingPopUpService,
        ISessionDeprecatedDeviceTypeVisualizationService deprecatedDeviceTypeVisualizationService,
        IPluginModuleIconProvider iconProvider,
        IPluginGraphAccessorFactory accessorFactory)
    {
        _navigationManager = navigationManager;
        _messenger = messenger;
        _stateMachineClientApplication = stateMachineClientApplication;
        _dialogService = dialogService;
        _popupService = popupService;

        // Print providers are attached during construction, so they are available once the module
        // object exists, whether or not Initialize has run. The slot list provider needs the text,
        // solution graph, product and equipment identifier services, and the pin assignment
        // provider needs the configuration.
        printManager.Attach(new GraphicPrintProvider());
        printManager.Attach(new GraphicDetailsPrintProvider());
        printManager.Attach(new SlotListPrintProvider(textAppComponent, solutionGraph, productService,
            equipmentIdentifierService));
        printManager.Attach(new PinAssignmentPrintProvider(configuration));
        _clipboard = clipboard;
        _textAppComponent = textAppComponent;
        _localeAppComponent = localeAppComponent;
        _appSettings = appSettings;
        _productService = productService;
        _solutionGraph = solutionGraph;
        _deviceFactoryService = deviceFactoryService;
        _ruleEngineService = ruleEngineService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deprecatedDeviceTypeVisualizationService = deprecatedDeviceTypeVisualizationService;
        _iconProvider = iconProvider;
        _accessorFactory = accessorFactory;
    }

    /// <summary>
    /// Entry point that the Prism module loader calls through IModule.
    /// </summary>
    public void Initialize()
    {
        InitializeModularDeviceConfigurator();
    }

    private void InitializeModularDeviceConfigurator()
    {
        // The view model receives the module name plus most of the stored services. The navigation
        // manager and the application state machine client are not passed in and are used only in
        // this class.
        _modularDeviceConfiguratorMasterViewModel = new MasterViewModel(
            Mdc2NavigationDescriptorName
            , _dialogService
            , _popupService
            , _clipboard
            , _textAppComponent
            , _localeAppComponent
            , _appSettings
            , _productService
            , _deviceFactoryService
            , _ruleEngineService
            , _textProvider
            , _commercialService
            , _technicalCompareService
            , _messenger
            , _solutionGraph
            , _stateMachineClientBusiness
            , _groupService
            , _catalogInfosService
            , _accessoryTypeService
            , _statisticsService
            , _userSelectionService
            , _changeTrackingService
            , _waitingPopUpService
            , _deprecatedDeviceTypeVisualizationService
            , _iconProvider
            , _accessorFactory
        );

        // The view model must exist before RegisterApplication subscribes the handlers, because
        // those handlers call Refresh and Reset on it. Swapping these steps could let an early
        // state reach a null field.
        _navigationManager.RegisterModule(Mdc2NavigationDescriptorName,
            _modularDeviceConfiguratorMasterViewModel);
        RegisterApplication(Mdc2NavigationDescriptorName);
    }

    /// <summary>
    /// Resets the view model when the module is left. The name comparison repeats the subscription
    /// filter, so only this module's unselect messages act.
    /// </summary>
    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        if (message.AppModule == Mdc2NavigationDescriptorName)
            _modularDeviceConfiguratorMasterViewModel.Reset();
    }

    /// <summary>
    /// Portal and project selection states are handled the same way: both forward the selected
    /// module name to RefreshViewModel.
    /// </summary>
    private void OnModuleInPortalSelectedState(ApplicationModuleSelectedState state)
    {
        RefreshViewModel(state.AppModule);
    }

    private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
    {
        RefreshViewModel(state.AppModule);
    }

    /// <summary>
    /// Refreshes only when the name equals the module's constant and ignores any other name. With
    /// the filters set in RegisterApplication, this always matches for subscribed states.
    /// </summary>
    private void RefreshViewModel(string appModuleName)
    {
        if (appModuleName == Mdc2NavigationDescriptorName)
        {
            _modularDeviceConfiguratorMasterViewModel.Refresh();
        }
    }

    /// <summary>
    /// Each subscription carries a predicate on AppModule, so only states and messages naming the
    /// given application are passed to the handlers. The two selection states come from the
    /// application state machine, and the unselect notification comes from the messenger.
    /// </summary>
    private void RegisterApplication(string application)
    {
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState,
            (state) => state.AppModule == application);
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState,
            (state) => state.AppModule == application);

        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
            (message) => message.AppModule == application);
    }
}
