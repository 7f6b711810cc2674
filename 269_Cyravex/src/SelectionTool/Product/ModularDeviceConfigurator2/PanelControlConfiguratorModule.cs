/*
 * Plugs the panel control configurator into the Prism module system. When Prism calls Initialize,
 * one MasterViewModel is built from the injected services under the name
 * "PanelControlConfigurator", registered with the navigation manager, and then tied to application
 * events. Selecting the module in a project or in the portal refreshes that view model, and an
 * AppModuleUnselectedTechMessage for it resets it. The view model field is the only state the
 * handlers share, and it is assigned before any subscription is made, so the handlers never see it
 * null. The module name literal is repeated in several places, and every copy must match for
 * registration and event filtering to line up.
 */
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2
{
    public class PanelControlConfiguratorModule : IModule
    {
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IAppSettings _appSettings;
        /// <summary>
        /// Not readonly because it is created in InitializePanelControlConfigurator, not in the
        /// constructor; it stays null until Initialize runs.
        /// </summary>
        private MasterViewModel _panelControlConfiguratorMasterViewModel;
        private readonly IClipboard _clipboard;
        private readonly IProductService _productService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IRuleEngineService _ruleEngineService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly ISolutionGraph _solutionGraph;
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
        /// Only stores the services: nothing is built or subscribed here, so constructing the
        /// module has no effect until Initialize is called. Most of these services are kept only to
        /// be handed on to the MasterViewModel.
        /// </summary>
        public PanelControlConfiguratorModule(INavigationManager navigationManager,
            IMessenger messenger,
            IStateMachineClientApplication stateMachineClientApplication,
            IDialogService dialogService,
            IPopupService popupService,
            IClipboard clipboard,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            IProductService productService,
            IDeviceFactoryService deviceFactoryService,
            IRuleEngineService ruleEngineService,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            ISolutionGraph solutionGraph,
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
            _clipboard = clipboard;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
            _appSettings = appSettings;
            _productService = productService;
            _deviceFactoryService = deviceFactoryService;
            _ruleEngineService = ruleEngineService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _solutionGraph = solutionGraph;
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

        private void InitializePanelControlConfigurator()
        {
            // The module name comes first, followed by the services in the order the
            // MasterViewModel constructor takes them; the messenger sits in the middle of the
            // list, not with the UI services.
            _panelControlConfiguratorMasterViewModel = new MasterViewModel(
                "PanelControlConfigurator", _dialogService, _popupService,
                _clipboard, _textAppComponent, _localeAppComponent, _appSettings, _productService,
                _deviceFactoryService, _ruleEngineService, _textProvider, _commercialService,
                _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness,
                _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService,
                _changeTrackingService, _waitingPopUpService, _deprecatedDeviceTypeVisualizationService, 
                _iconProvider, _accessorFactory);
            // The view model is registered under the same name that RegisterApplication filters
            // on. If the two strings differed, navigation and the refresh and reset events would
            // refer to different modules.
            _navigationManager.RegisterModule("PanelControlConfigurator", _panelControlConfiguratorMasterViewModel);

            // Subscriptions come last, so any event delivered to the handlers finds the view model
            // already created.
            RegisterApplication("PanelControlConfigurator");
        }

        /// <summary>
        /// Clears the view model when the user leaves this module. The name check repeats the
        /// subscription filter, so the handler also stays correct if it is subscribed without one.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (message.AppModule == "PanelControlConfigurator")
            {
                _panelControlConfiguratorMasterViewModel.Reset();
            }
        }

        /// <summary>
        /// Receives both the project and the portal selection states; its parameter is typed as
        /// ApplicationModuleSelectedState, so both subscribed state types must be usable as that
        /// type.
        /// </summary>
        private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
        {
            RefreshViewModel(state.AppModule);
        }

        /// <summary>
        /// Ignores every module name other than "PanelControlConfigurator", so a selection state
        /// for another module does not trigger a refresh.
        /// </summary>
        private void RefreshViewModel(string appModuleName)
        {
            if (appModuleName == "PanelControlConfigurator")
            {
                _panelControlConfiguratorMasterViewModel.Refresh();
            }
        }

        /// <summary>
        /// Hooks one module name into three sources: two state-machine states that lead to a
        /// refresh and one messenger message that leads to a reset. Each filter lambda captures the
        /// given name, so only events for that module reach the handlers. For example, an
        /// AppModuleUnselectedTechMessage with AppModule "OrderList" is dropped before
        /// OnAppModuleUnselectedTechMessage runs.
        /// </summary>
        private void RegisterApplication(string application)
        {
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == application);
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == application);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == application);
        }

        /// <summary>
        /// Entry point for Prism's module loading; all building, registering and subscribing starts
        /// from here.
        /// </summary>
        public void Initialize()
        {
            InitializePanelControlConfigurator();
        }
    }
}
