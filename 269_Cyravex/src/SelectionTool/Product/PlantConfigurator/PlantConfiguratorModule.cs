/*
 * Sets up the plant configurator screen as a Prism module and ties it to application events. The
 * constructor only stores injected services, and passes most of them into a ServiceWrapper.
 * Initialize builds the main view model from the wrapper and the stored services. It registers
 * that view model with navigation and adds a repair check for the solution graph. It then routes
 * module-selected states to a refresh and module-unselected messages to a reset. Every route is
 * filtered by the same "PlantConfigurator" key, so events for other modules are ignored.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator
{
    /// <summary>
    /// Prism module whose only shared state is the view model created in Initialize; the event
    /// handlers need that view model to exist before they run.
    /// </summary>
    public class PlantConfiguratorModule : IModule
    {
        #region Fields

        private readonly ICommercialService _commercialService;

        private readonly IAccessoryTypeService _accessoryTypeService;

        private readonly IPopupService _popupService;

        private readonly IMessenger _messenger;

        private readonly IChangeTrackingService _changeTrackingService;

        private readonly ISolutionGraph _solutionGraph;

        private readonly INavigationManager _navigationManager;

        private readonly ISolutionGraphRepairService _solutionGraphRepairService;

        private readonly IStateMachineClientApplication _stateMachineClientApplication;

        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

        private readonly IStatisticsService _statisticsService;

        private readonly IUserSelectionService _userSelectionService;

        private readonly IGroupService _groupService;

        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary>
        /// Bundles the services the view model and its helpers need, so they are passed as one
        /// object instead of one by one.
        /// </summary>
        private readonly ServiceWrapper _wrapper;

        private readonly IAppSettings _appSettings;

        private readonly ITechnicalCompareService _technicalCompareService;

        private readonly ICatalogInfosService _catalogInfosService;

        private readonly IInfoWaitingPopUpService _waitingPopUpService;

        /// <summary>
        /// Null until Initialize runs; the reset and refresh handlers dereference it, so they
        /// depend on Initialize having been called first.
        /// </summary>
        private PlantConfiguratorMainViewModel _mainViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Several parameters, such as productService and mlfbSearchService, are not kept as fields
        /// and reach the module only through the wrapper; infoWaitingPopUpService goes into the
        /// wrapper while waitingPopUpService, of the same type, is stored for the view model.
        /// </summary>
        public PlantConfiguratorModule(INavigationManager navigationManager,
            IMessenger messenger,
            IChangeTrackingService changeTrackingService,
            IConfigurationWizardService configurationWizardService,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ISolutionGraph solutionGraph,
            ICommercialService commercialService,
            ILocaleAppComponent localeAppComponent,
            IAccessoryTypeService accessoryTypeService,
            IDialogService dialogService,
            IPopupService popupService,
            IStateMachineClientApplication stateMachineClientApplication,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IMlfbSearchService mlfbSearchService,
            IIpcService ipcService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IGroupService groupService,
            IProductApplicationService productApplicationService,
            IInfoWaitingPopUpService infoWaitingPopUpService,
            IDeviceFactoryService deviceFactoryService,
            ISolutionGraphRepairService solutionGraphRepairService,
            IAppSettings appSettings,
            ITechnicalCompareService technicalCompareService,
            ICatalogInfosService catalogInfosService,
            IInfoWaitingPopUpService waitingPopUpService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _changeTrackingService = changeTrackingService;
            _solutionGraph = solutionGraph;
            _commercialService = commercialService;
            _accessoryTypeService = accessoryTypeService;
            _popupService = popupService;
            _solutionGraphRepairService = solutionGraphRepairService;

            // The wrapper is built here, before the remaining fields are assigned; it captures the
            // service instances as passed in, so its contents are fixed at construction time.
            _wrapper = new ServiceWrapper(productService, 
                textAppComponent,
                localeAppComponent, 
                solutionGraph, 
                accessoryTypeService,
                configurationWizardService, 
                mlfbSearchService, 
                ipcService,
                statisticsService,
                groupService,
                productApplicationService,
                stateMachineClientBusiness,
                userSelectionService,
                changeTrackingService,
                commercialService,
                infoWaitingPopUpService,
                dialogService,
                popupService,
                deviceFactoryService);
            _stateMachineClientApplication = stateMachineClientApplication;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _groupService = groupService;
            _deviceFactoryService = deviceFactoryService;
            _appSettings = appSettings;
            _technicalCompareService = technicalCompareService;
            _catalogInfosService = catalogInfosService;
            _waitingPopUpService = waitingPopUpService;
        }

        #endregion

        #region IModule Members

        /// <summary>
        /// IModule entry point: it creates the view model, registers it, and only then subscribes
        /// the handlers that use it.
        /// </summary>
        public void Initialize()
        {
            _mainViewModel = new PlantConfiguratorMainViewModel(_wrapper,
                _commercialService,
                _userSelectionService,
                _popupService,
                _appSettings,
                _technicalCompareService,
                _messenger, 
                _solutionGraph,
                _stateMachineClientBusiness, 
                _groupService, 
                _catalogInfosService, 
                _accessoryTypeService, 
                _statisticsService, 
                _changeTrackingService,
                _waitingPopUpService,
                _deviceFactoryService);

            // The registration key is the same literal that IsThisModule compares against, so
            // navigation and event filtering must use matching strings.
            _navigationManager.RegisterModule("PlantConfigurator", _mainViewModel);
            // Passes the repair predicate as a method group, leaving it to the repair service to
            // decide when to call it.
            _solutionGraphRepairService.Regist(PlantConfiguratorRepairer.MustRepairSolutionGraph);

            // Both the project and portal selected states go to one handler that takes
            // ApplicationModuleSelectedState; this compiles only because each state type converts
            // to that base type.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectOrPortalSelectedState,
                (state) => IsThisModule(state.AppModule));

            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectOrPortalSelectedState,
                (state) => IsThisModule(state.AppModule));

            // The filter lambda keeps the messenger from delivering unselect messages that belong
            // to other modules.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, p => IsThisModule(p.AppModule));
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string equality, so a null or differently cased name
        /// returns false; for example, "plantconfigurator" does not match.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return appModule == "PlantConfigurator";
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the subscription filter, so the handler behaves the same even if it is
            // called without that filter.
            if (!IsThisModule(message.AppModule)) return;

            // Clears the view model's state when the user leaves this module.
            _mainViewModel.Reset();
        }

        private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
        {
            // Same guard as the unselect handler; state types for other modules stop here without
            // touching the view model.
            if (!IsThisModule(state.AppModule)) return;

            // Refreshes the view model each time the module is selected, whether it is opened from
            // a project or from the portal.
            _mainViewModel.RefreshInternal();
        }

        #endregion
    }
}
