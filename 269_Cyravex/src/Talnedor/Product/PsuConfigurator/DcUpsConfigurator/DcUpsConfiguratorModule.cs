/*
 * Builds a DC UPS popup configurator, registers it with navigation under a fixed panel id, and
 * keeps it in step with application state. Initialize creates the master view model from a chain
 * of factories and services, then subscribes to selection states and an unselection message, each
 * filtered by that panel id. Selecting the module in a project or portal refreshes the view model,
 * and unselecting it resets it. When the presenter reports a changed configuration, an apply
 * command updates the device and the view is refreshed. Each ConfigurationUpdated event copies the
 * device's buffer and recharge times into the first configured group's header area.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Shared.Units;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Commands;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator
{
    public class DcUpsConfiguratorModule : IModule
    {
        /// <summary>
        /// Serves as the key the view model is registered under and as the value every subscription
        /// filter compares against, so changing it changes both the registration and which states
        /// and messages reach this module.
        /// </summary>
        private const string DcUpsConfiguratorPanelId = "DcUsvConfigurator";

        private readonly IStateMachineClientApplication _applicationStateClient;
        private readonly IMessenger _messenger;
        private readonly IStateMachineClientBusiness _businessStateClient;
        private readonly IConfiguration _configuration;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IDialogService _dialogService;
        private readonly IPrintManager _printManager;
        private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;
        private readonly IPluginRepository _pluginRepository;
        private readonly IMlfbFormatterProvider _mlfbFormatterProvider;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;
        private readonly INavigationManager _navigationManager;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IGroupService _groupService;
        private readonly ICommercialService _commercialService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;

        /// <summary>
        /// Null until InitConfigurator runs, which is why every handler below reaches it through
        /// the null-conditional operator.
        /// </summary>
        private PopupConfiguratorViewModel _psuConfiguratorMasterViewModel;

        public DcUpsConfiguratorModule(INavigationManager navigationManager,
            IProductService productService,
            IStateMachineClientApplication applicationStateClient,
            ISolutionGraph solutionGraph,
            IPopupService popupService,
            ITextProvider<string> textProvider,
            IGroupService groupService,
            ICommercialService commercialService,
            IMessenger messenger,
            IStateMachineClientBusiness businessStateClient,
            IConfiguration configuration,
            IChangeTrackingService changeTrackingService,
            IDialogService dialogService,
            IPrintManager printManager,
            IInfoWaitingPopUpService infoWaitingPopUpService,
            IPluginRepository pluginRepository,
            IMlfbFormatterProvider mlfbFormatterProvider,
            ILocaleAppComponent localeAppComponent,
            IDcUpsTechnicalCompareService dcUpsTechnicalCompareService
            )
        {
            _applicationStateClient = applicationStateClient;
            _messenger = messenger;
            _businessStateClient = businessStateClient;
            _configuration = configuration;
            _changeTrackingService = changeTrackingService;
            _dialogService = dialogService;
            _printManager = printManager;
            _infoWaitingPopUpService = infoWaitingPopUpService;
            _pluginRepository = pluginRepository;
            _mlfbFormatterProvider = mlfbFormatterProvider;
            _localeAppComponent = localeAppComponent;
            _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
            _navigationManager = navigationManager;
            _popupService = popupService;
            _textProvider = textProvider;
            _groupService = groupService;
            _commercialService = commercialService;
            _productService = productService;
            _solutionGraph = solutionGraph;
        }

        /// <summary>
        /// Builds and registers the view model before subscribing, so selection states that arrive
        /// afterwards refresh an instance that already exists.
        /// </summary>
        public void Initialize()
        {
            InitConfigurator(_navigationManager);

            RegisterAppStates(_applicationStateClient, _messenger);
        }

        /// <summary>
        /// Plain string equality, which is ordinal and case-sensitive, so the application module
        /// name must match the panel id exactly.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return appModule == DcUpsConfiguratorPanelId;
        }

        /// <summary>
        /// Shared by the project and portal selected states; both only need the view model to
        /// reload its data.
        /// </summary>
        private void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
        {
            Refresh();
        }

        /// <summary>
        /// Clears the configurator when the user leaves this module; if the view model was never
        /// built, this does nothing.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            _psuConfiguratorMasterViewModel?.Reset();
        }

        private void RegisterAppStates(IStateMachineClientApplication applicationStateMachineClient, IMessenger messenger)
        {
            // Without these predicates, selecting any other application module would also refresh
            // this configurator.
            applicationStateMachineClient.Subscribe<ModuleInProjectSelectedState>(OnAppModuleSelectedState, state => IsThisModule(state.AppModule));
            applicationStateMachineClient.Subscribe<ModuleInPortalSelectedState>(OnAppModuleSelectedState, state => IsThisModule(state.AppModule));

            messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
        }

        private void InitConfigurator(INavigationManager navigationManager)
        {
            // Guarded so the factories and the view model are built only once, while
            // RegisterModule below still runs on every call.
            if (_psuConfiguratorMasterViewModel == null)
            {
                PopupConfiguratorFactory popupConfiguratorFactory = new PopupConfiguratorFactory(_businessStateClient, _commercialService, _textProvider, _changeTrackingService);
                PsuItemsProvider psuItemsProvider = new PsuItemsProvider(_solutionGraph, _groupService);
                InformationHelper informationHelper = new InformationHelper(_solutionGraph);
                ComparisonFactory comparisonFactory = new ComparisonFactory(_productService, _commercialService, _textProvider, _localeAppComponent);
                DcUpsServiceWrapper dcUpsServiceWrapper = new DcUpsServiceWrapper(_popupService, _dialogService, _configuration, _printManager, _infoWaitingPopUpService, _productService, _textProvider);
                // The same item factory instance is handed to both the presenter and the master
                // view model, so items they create share its helper, price loader and compare
                // service.
                ConfigurationItemViewModelFactory configurationItemViewModelFactory = new ConfigurationItemViewModelFactory(informationHelper, dcUpsServiceWrapper, comparisonFactory, new PriceLoader(_commercialService, _textProvider), _dialogService, _popupService, _dcUpsTechnicalCompareService);
                // OnConfigurationChanged is passed in as the presenter's callback, and it is the
                // only route by which an edited configuration reaches the device.
                ConfiguratorPresenter configuratorPopupPresenter = new ConfiguratorPresenter(
                    _popupService,
                    _productService,
                    _textProvider,
                    configurationItemViewModelFactory,
                    _configuration,
                    OnConfigurationChanged,
                    _commercialService,
                    _infoWaitingPopUpService,
                    _dialogService,
                    _printManager,
                    _mlfbFormatterProvider,
                    _localeAppComponent,
                    _dcUpsTechnicalCompareService);

                // Text ids for the popup's header, its description, the edit button and the
                // message shown when there is no result.
                PopupConfiguratorTextIds textIds = new PopupConfiguratorTextIds
                {
                    Header = "DcUsvConfigurator.Header",
                    Description = "DcUsvConfigurator.Description",
                    Button = "DcUsvConfigurator.Action.EditDcUsv",
                    ResultEmpty = "DcUsvConfigurator.Result.Empty"
                };

                // Ties the item provider, item factory, presenter and plugin repository together
                // under the panel id; the same factory call is given an array holding a single
                // string.
                _psuConfiguratorMasterViewModel = popupConfiguratorFactory.Create(
                    psuItemsProvider,
                    configurationItemViewModelFactory,
                    configuratorPopupPresenter,
                    _pluginRepository,
                    DcUpsConfiguratorPanelId,
                    textIds,
                    null,
                    new[] { "SitopSystem" }
                    );

                // Subscribed once, at creation time, so the times view is rebuilt after every
                // update instead of keeping stale values.
                _psuConfiguratorMasterViewModel.ConfigurationUpdated += OnMasterViewModelRefreshed;
            }

            navigationManager.RegisterModule(DcUpsConfiguratorPanelId, _psuConfiguratorMasterViewModel);
        }

        private void OnMasterViewModelRefreshed(object sender, EventArgs e)
        {
            ShowBufferTimeInfo();
        }

        /// <summary>
        /// Runs synchronously. The apply command gets the device and result through properties and
        /// a null command parameter, then Refresh makes the result area reload the changed device.
        /// </summary>
        private void OnConfigurationChanged(ConfiguratorResult configuratorResult, Device device)
        {
            new ApplyUpsConfigurationCommand { Device = device, ConfiguratorResult = configuratorResult }.Execute(null);
            Refresh();
        }

        private void Refresh()
        {
            _psuConfiguratorMasterViewModel?.Refresh();
        }

        private void ShowBufferTimeInfo()
        {
            // Only the first GroupViewModel among the configured components gets the times view.
            // If the result area or the group is missing, nothing changes.
            GroupViewModel dcUsvGroup = _psuConfiguratorMasterViewModel?.ResultArea?.ConfiguredComponents.OfType<GroupViewModel>().FirstOrDefault();
            if (dcUsvGroup == null)
                return;

            Device dcUsvDevice = _psuConfiguratorMasterViewModel?.DetermineDevice();

            // The values are read as boxed ints, so a missing property or one of another type
            // comes back null because of the "as" cast.
            int? configuredBufferTime = dcUsvDevice?.GetProperty("UpsProperties.ConfiguredBufferTime") as int?;
            int? configuredRechargeTime = dcUsvDevice?.GetProperty("UpsProperties.ConfiguredRechargeTime") as int?;

            // Both values are needed. If either is null, the group keeps whatever content it
            // already had to the right of its header.
            if (configuredBufferTime is null || configuredRechargeTime is null)
                return;

            // Both plain integers are read as seconds. For example, a buffer time of 300 and a
            // recharge time of 7200 become quantities of 300 s and 7200 s.
            dcUsvGroup.ContentRightOfHeader = new DcUpsConfigurationTimesViewModel(configuredBufferTime.Value.As(Unit.Second), configuredRechargeTime.Value.As(Unit.Second));
        }
    }
}
