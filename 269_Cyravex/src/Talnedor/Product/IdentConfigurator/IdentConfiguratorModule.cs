/*
 * Builds the configurator's main view model from injected services and connects it to the
 * application's navigation, repair, state and messaging services. The constructor only stores
 * dependencies, and Initialize does all the wiring. After Initialize, the view model is refreshed
 * when the module is selected in a project or a portal, and reset when an unselected technical
 * message arrives. The subscription filters and the handlers test the module name against the same
 * literal, so events for other modules are ignored. The handlers depend on Initialize having
 * created the view model first.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.IdentConfigurator
{
    /// <summary>
    /// Loaded as a Prism module, which means Initialize is called on it after construction.
    /// </summary>
    public class IdentConfiguratorModule : IModule
    {
        private readonly IStateMachineClientBusiness _businessStateMachineClient;

        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IDialogService _dialogService;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;

        /// <summary>
        /// Not readonly because it is assigned in Initialize rather than in the constructor; it
        /// stays null until then.
        /// </summary>
        private IdentConfiguratorMainViewModel _mainViewModel;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IPopupService _popupService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ISolutionGraphRepairService _solutionGraphRepairService;
        private readonly IXmlResourceService _xmlResourceService;

        /// <summary>
        /// Only stores the services, so constructing the module has no side effects until
        /// Initialize runs.
        /// </summary>
        public IdentConfiguratorModule(INavigationManager navigationManager,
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
                                       IPopupService popupService,
                                       IAccessoryTypeService accessoryTypeService,
                                       IDeviceFactoryService deviceFactoryService,
                                       ISolutionGraphRepairService solutionGraphRepairService,
                                       IXmlResourceService xmlResourceService)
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
            _businessStateMachineClient = stateMachineClientBusiness;
            _userSelectionService = userSelectionService;
            _popupService = popupService;
            _accessoryTypeService = accessoryTypeService;
            _deviceFactoryService = deviceFactoryService;
            _solutionGraphRepairService = solutionGraphRepairService;
            _xmlResourceService = xmlResourceService;
        }

        /// <summary>
        /// Plain string equality, which is ordinal and case-sensitive, so "identconfigurator" does
        /// not match and a null name gives false. The same literal is the navigation key in
        /// Initialize, so both must change together.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return appModule == "IdentConfigurator";
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the subscription filter so the handler stays correct even if it is invoked
            // without that filter.
            if (!IsThisModule(message.AppModule))
            {
                return;
            }

            // No null check here, unlike the refresh handler; this is sound only because the
            // subscription is made in Initialize after the view model exists.
            _mainViewModel.Reset();
        }

        /// <summary>
        /// Accepts the common ApplicationModuleSelectedState type so that one method can handle
        /// both the project and the portal selection states subscribed in Initialize.
        /// </summary>
        private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
        {
            if (!IsThisModule(state.AppModule))
            {
                return;
            }

            // The null-conditional makes a call before Initialize a no-op instead of a
            // NullReferenceException.
            _mainViewModel?.Refresh();
        }

        #region Public

        /// <summary>
        /// Order matters: the view model is created before it is registered and before any
        /// subscription, so no handler can see it as null.
        /// </summary>
        public void Initialize()
        {
            _mainViewModel = new IdentConfiguratorMainViewModel(_dialogService,
                                                                _waitingPopUpService,
                                                                _textAppComponent,
                                                                _localeAppComponent,
                                                                _businessStateMachineClient,
                                                                _changeTrackingService,
                                                                _commercialService,
                                                                _productService,
                                                                _solutionGraph,
                                                                _userSelectionService,
                                                                _popupService,
                                                                _accessoryTypeService,
                                                                _deviceFactoryService,
                                                                _xmlResourceService);

            // Hands the repairer's static MustRepairSolutionGraph method to the repair service as
            // a callback; no instance of the repairer is created.
            _solutionGraphRepairService.Regist(IdentConfiguratorRepairer.MustRepairSolutionGraph);

            // Registers the single view model instance under the module key, so navigation and the
            // handlers below act on the same object.
            _navigationManager.RegisterModule("IdentConfigurator", _mainViewModel);

            // The project and portal states share one handler, and each passes a filter so that
            // only states naming this module reach it.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(
                OnModuleInProjectOrPortalSelectedState,
                state => IsThisModule(state.AppModule));

            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(
                OnModuleInProjectOrPortalSelectedState,
                state => IsThisModule(state.AppModule));

            // Unselection arrives as a messenger message rather than as a state-machine state, and
            // it is filtered by the same module-name test.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                                                                 message => IsThisModule(message.AppModule));
        }

        #endregion
    }
}
