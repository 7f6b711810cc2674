/*
 * Registers a popup-based power supply configurator with the navigation manager and keeps it in
 * step with application module selection. Initialize builds the master view model once through a
 * PopupConfiguratorFactory and hooks its PropertyChanged event. It then subscribes to module
 * selection states and unselection messages, filtered to "PsuConfigurator". Selection refreshes
 * the view model and records a statistics event, and unselection resets it. Each property change
 * calls ShowBufferTimeInfo, which reads the configured buffer and recharge times from the current
 * device and shows them, in seconds, next to the mains buffering group header.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.PsuConfigurator
{
    public class PsuConfiguratorModule : IModule
    {
        private readonly IStateMachineClientApplication _applicationStateClient;
        private readonly ICommercialService _commercialService;
        private readonly IGroupService _groupService;
        private readonly IMessenger _messenger;
        private readonly IStateMachineClientBusiness _businessStateClient;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly INavigationManager _navigationManager;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStatisticsService _statisticsService;
        private readonly ITextProvider<string> _textProvider;
        /// <summary>
        /// Stays null until InitConfigurator runs, which is why the selection and unselection
        /// handlers use null-conditional calls.
        /// </summary>
        private ModuleViewModelBase _psuConfiguratorMasterViewModel;
        private readonly IPsuAssistantPresenter _psuAssistantPresenter;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IPluginRepository _pluginRepository;
        /// <summary>
        /// Fallback used when a device has no buffer or recharge time property, so a missing value
        /// shows as 0 seconds.
        /// </summary>
        const int DefaultTime = 0;

        public PsuConfiguratorModule(INavigationManager navigationManager, IStateMachineClientApplication applicationStateClient, ISolutionGraph solutionGraph, ITextProvider<string> textProvider, IGroupService groupService, ICommercialService commercialService, IStatisticsService statisticsService, IMessenger messenger, IStateMachineClientBusiness businessStateClient, IChangeTrackingService changeTrackingService, IPsuAssistantPresenter psuAssistantPresenter, IDialogService dialogService, IPopupService popupService, IPluginRepository pluginRepository)
        {
            _navigationManager = navigationManager;
            _applicationStateClient = applicationStateClient;
            _solutionGraph = solutionGraph;
            _textProvider = textProvider;
            _groupService = groupService;
            _commercialService = commercialService;
            _statisticsService = statisticsService;
            _messenger = messenger;
            _businessStateClient = businessStateClient;
            _changeTrackingService = changeTrackingService;
            _psuAssistantPresenter = psuAssistantPresenter;
            _dialogService = dialogService;
            _popupService = popupService;
            _pluginRepository = pluginRepository;
        }

        private void InitConfigurator(INavigationManager navigationManager)
        {
            // Only creation is guarded; the PropertyChanged hook and module registration below run
            // on every call of this method.
            if(_psuConfiguratorMasterViewModel == null)
            {
            var factory = new PopupConfiguratorFactory(_businessStateClient, _commercialService, _textProvider, _changeTrackingService);

                var itemsProvider = new PsuItemsProvider(_solutionGraph, _groupService);

                // The "SitopSystem" type is left out of the device types handed to the factory.
                var powerSupplies = DeviceTypes.PowerSupplies.All.Where(dt => dt != "SitopSystem").ToArray();

            var factoryRules = CreatePsuItemViewModelFactory();

                var textKey = new PopupConfiguratorTextIds
            {
                Header = "PsuConfigurator.Header",
                Description = "PsuConfigurator.Description",
                Button = "PsuConfigurator.Action.EditSitop",
                ResultEmpty = "PsuConfigurator.Result.Empty"
            };
                // The "PsuConfigurator" id passed here must match the id registered below and the
                // string tested in IsThisModule, or selection events will not reach this view
                // model.
                _psuConfiguratorMasterViewModel = factory.Create(itemsProvider, factoryRules, _psuAssistantPresenter, _pluginRepository, "PsuConfigurator", textKey, ExtensionPoints.PowerSupplyConfigure, powerSupplies);
            }
            _psuConfiguratorMasterViewModel.PropertyChanged += OnMasterViewModelRefreshed;
            navigationManager.RegisterModule("PsuConfigurator", _psuConfiguratorMasterViewModel);
        }

        /// <summary>
        /// Runs for any property change, whatever its name, so the buffer time display is rebuilt
        /// on every notification.
        /// </summary>
        private void OnMasterViewModelRefreshed(object sender, PropertyChangedEventArgs e)
        {
            //service locator is only set inside a .Shell-Project. In a unit test this will be null
            if (!ServiceLocation.ServiceLocator.HasCurrent)
                return;
            // Reached only when a service locator is set, which the early return above checks.
            ShowBufferTimeInfo();
        }


        private BaseItemViewModelFactory CreatePsuItemViewModelFactory()
        {
            return new BaseItemViewModelFactory(new InformationHelper(_solutionGraph), _dialogService, _popupService);
        }

        private static bool IsThisModule(string appModule)
        {
            // Exact, case-sensitive comparison; any other spelling of the module id is ignored.
            return "PsuConfigurator" == appModule;
        }

        private void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
        {
            _psuConfiguratorMasterViewModel?.Refresh();
            // The returned task is not awaited, so the refresh goes on without waiting for the
            // statistics record.
            _statisticsService.RecordAsync(StatisticsEventIds.UpsConfigStarted);
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            _psuConfiguratorMasterViewModel?.Reset();
        }

        private void RegisterAppStates(IStateMachineClientApplication applicationStateMachineClient, IMessenger messenger)
        {
            // Selection within a project and within the portal both lead to the same handler;
            // unselection comes as a messenger message rather than a state.
            applicationStateMachineClient.Subscribe<ModuleInProjectSelectedState>(
                OnAppModuleSelectedState, state => IsThisModule(state.AppModule));
            applicationStateMachineClient.Subscribe<ModuleInPortalSelectedState>(
                OnAppModuleSelectedState, state => IsThisModule(state.AppModule));
            messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
        }

        /// <summary>
        /// The view model is created and registered before the subscriptions, so a selection
        /// arriving afterwards always finds something to refresh.
        /// </summary>
        public void Initialize()
        {
            InitConfigurator(_navigationManager);
            RegisterAppStates(_applicationStateClient, _messenger);
        }

        private void ShowBufferTimeInfo()
        {
            // Only a PopupConfiguratorViewModel exposes the result area and device lookup; any
            // other view model type leaves the display untouched.
            if (!(_psuConfiguratorMasterViewModel is PopupConfiguratorViewModel vm))
            {
                return;
            }

            //searching for group buffering
            var groupBuffering = vm.ResultArea?.ConfiguredComponents?.OfType<GroupViewModel>()
                .FirstOrDefault(group => group.NameId.Equals("PsuConfigurator.Group.MainsBufferingModules"));

            //group buffering is mandatory for caching and recharge time.
            if (groupBuffering == null)
            {
                return;
            }

            // we need the device to access the properties for writing and appending content.
            var device = vm.DetermineDevice();

            // Devices of type "SitopPsu8600" get no time display, and the group's existing header
            // content is left as it was.
            if (device.DeviceTypeId == "SitopPsu8600")
            {
                return;
            }

            // retrieving data
            var hasBuffering = device.GetProperty("UpsProperties.ConfiguredBufferTime")?.ToString()
                               ?? (DefaultTime.ToString());
            // int.Parse throws if the property text is not a whole number; for example "2.5"
            // fails, while "30" gives 30 and later 30 seconds.
            int configuredBufferTime = int.Parse(hasBuffering);

            var hasRechargeTime = device.GetProperty("UpsProperties.ConfiguredRechargeTime")?.ToString()
                                  ?? DefaultTime.ToString();
            // The recharge time follows the same rules as the buffer time. Both values are then
            // wrapped in a new view model that replaces any earlier header content on each
            // refresh.
            int configuredRechargeTime = int.Parse(hasRechargeTime);


            // giving information to clients
            groupBuffering.ContentRightOfHeader = new DcUpsConfigurationTimesViewModel(configuredBufferTime.As(Unit.Second), configuredRechargeTime.As(Unit.Second));
        }
    }
}
