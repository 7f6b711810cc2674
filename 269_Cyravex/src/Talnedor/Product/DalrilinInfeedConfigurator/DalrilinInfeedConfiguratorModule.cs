/*
 * Prism module that builds one popup configurator view model for the infeed system from its
 * injected services and keeps it in step with application state. Initialize first builds that view
 * model and registers it with navigation under the "DalrilinInfeedConfigurator" key, then
 * subscribes to state and message events. Building it chains providers, factories and a
 * shared-services bundle into a presenter, and hands all of them to
 * PopupConfiguratorFactory.Create. The stored view model is the only state the handlers share: it
 * is refreshed when this module is selected in a project or portal, and reset when it is
 * unselected.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Locale;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Shared;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator
{
    public class DalrilinInfeedConfiguratorModule : IModule
    {
        private readonly IStateMachineClientBusiness _businessStateClient;
        private readonly ICommercialService _commercialService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _applicationStateClient;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IGroupService _groupService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IPopupService _popupService;
        /// <summary>
        /// The only field that is not readonly. It stays null until InitConfigurator assigns it,
        /// which is why the event handlers use the null-conditional call.
        /// </summary>
        private PopupConfiguratorViewModel _dalrilinInfeedMasterViewModel;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _infoWaitingPopupService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IDialogService _dialogService;
        private readonly IInternalMainCircuitEnvironment _mainCircuitEnvironment;
        private readonly IProductService _productService;
        private readonly IPluginRepository _pluginRepository;

        public DalrilinInfeedConfiguratorModule(
            IStateMachineClientBusiness businessStateClient,
            ICommercialService commercialService,
            ITextProvider<string> textProvider,
            IChangeTrackingService changeTrackingService,
            INavigationManager navigationManager,
            IStateMachineClientApplication applicationStateClient,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IGroupService groupService,
            IUserSelectionService userSelectionService,
            IPopupService popupService,
            ITextAppComponent textAppComponent,
            IInfoWaitingPopUpService infoWaitingPopupService,
            ILocaleAppComponent localeAppComponent,
            IDialogService dialogService,
            IInternalMainCircuitEnvironment mainCircuitEnvironment,
            IProductService productService,
            IPluginRepository pluginRepository)
        {
            _businessStateClient = businessStateClient;
            _commercialService = commercialService;
            _textProvider = textProvider;
            _changeTrackingService = changeTrackingService;
            _navigationManager = navigationManager;
            _applicationStateClient = applicationStateClient;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _groupService = groupService;
            _userSelectionService = userSelectionService;
            _popupService = popupService;
            _textAppComponent = textAppComponent;
            _infoWaitingPopupService = infoWaitingPopupService;
            _localeAppComponent = localeAppComponent;
            _dialogService = dialogService;
            _mainCircuitEnvironment = mainCircuitEnvironment;
            _productService = productService;
            _pluginRepository = pluginRepository;
        }

        /// <summary>
        /// Prism calls this once the module is loaded. The view model is built and registered
        /// before the subscriptions exist, so no selection event can reach this module before there
        /// is a view model to refresh.
        /// </summary>
        public void Initialize()
        {
            InitConfigurator(_navigationManager);
            RegisterAppStates(_applicationStateClient, _messenger);
        }

        private void InitConfigurator(INavigationManager navigationManager)
        {
            if (_dalrilinInfeedMasterViewModel is null)
            {
                var viewModelFactory = new PopupConfiguratorFactory(_businessStateClient, _commercialService, _textProvider, _changeTrackingService);
                var provider = new ConfigurationItemsProvider(_solutionGraph, _groupService);

                // This single device family is passed to Create as the list of supported families.
                var supportedDeviceFamily = new[] {"InfeedSystem3RV29"};
                // This one item factory instance goes both to the presenter and to Create, so both
                // build item view models the same way.
                var itemViewModelFactory = new BaseItemViewModelFactory(new InformationHelper(_solutionGraph), _dialogService, _popupService);

                PopupConfiguratorTextIds textIds = new PopupConfiguratorTextIds()
                {
                    Header = "DalrilinInfeedConfigurator.Header",
                    Description = "DalrilinInfeedConfigurator.Description",
                    Button = "DalrilinInfeedConfigurator.Action.EditDalrilinInfeed",
                    ResultEmpty = "DalrilinInfeedConfigurator.Result.Empty"
                };


                var compatibilityChecker = new CompatibilityChecker();
                // The load feeder provider is not passed on directly. It reaches the configurator
                // only through the UserSelectionInitializationServices bundle below.
                var loadFeederProvider = new LoadFeederProvider(_productService, _solutionGraph, _mainCircuitEnvironment, compatibilityChecker);

                var services = new UserSelectionInitializationServices(_userSelectionService, _changeTrackingService, _textAppComponent,
                    _commercialService, _infoWaitingPopupService, _localeAppComponent, _dialogService, _productService, loadFeederProvider);
                var priceLoader = new PriceLoader(_commercialService, _textProvider);
                // The presenter combines the popup service, the services bundle and the price
                // loader. Create receives it together with the items provider.
                var presenter = new ConfiguratorPresenter(_popupService, services,
                    _solutionGraph, _groupService, itemViewModelFactory, priceLoader);


                // The module name passed here is the same literal used for navigation registration
                // and in IsThisModule, so all three must be changed together.
                _dalrilinInfeedMasterViewModel = viewModelFactory.Create(provider, itemViewModelFactory, presenter, _pluginRepository,
                    "DalrilinInfeedConfigurator", textIds, null, supportedDeviceFamily);
            }

            navigationManager.RegisterModule("DalrilinInfeedConfigurator", _dalrilinInfeedMasterViewModel);
        }

        /// <summary>
        /// Both the project-selected state and the portal-selected state end up here, so each
        /// selection of this module reloads the view model's data.
        /// </summary>
        private void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
        {
            _dalrilinInfeedMasterViewModel?.Refresh();
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            _dalrilinInfeedMasterViewModel?.Reset();
        }

        /// <summary>
        /// Each subscription carries a filter, so the handlers run only for this module. For
        /// example, a state whose AppModule is any other name fails IsThisModule and is ignored.
        /// </summary>
        private void RegisterAppStates(IStateMachineClientApplication applicationStateMachineClient, IMessenger messenger)
        {
            applicationStateMachineClient.Subscribe<ModuleInProjectSelectedState>(OnAppModuleSelectedState, state => IsThisModule(state.AppModule));
            applicationStateMachineClient.Subscribe<ModuleInPortalSelectedState>(OnAppModuleSelectedState, state => IsThisModule(state.AppModule));
            messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
        }

        /// <summary>
        /// String equality in C# is ordinal and case-sensitive, and a null argument yields false.
        /// So "dalrilininfeedconfigurator" or null never counts as this module.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return appModule == "DalrilinInfeedConfigurator";
        }
    }
}
