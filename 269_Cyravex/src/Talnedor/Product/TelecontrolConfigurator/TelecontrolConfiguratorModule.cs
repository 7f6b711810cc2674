/*
 * Wires the telecontrol configurator into the Prism module system. The constructor stores the
 * injected services, builds a ServiceWrapper from several of them and registers the telecontrol
 * rules. Initialize creates the main view model, registers it with navigation under
 * "TelecontrolConfigurator" and subscribes to module selection and unselection. The view model
 * receives CreateCore and GetSelectedDevice as delegates, so the device lookup, the factory and
 * the configurator core are built only when the view model calls them, not during Initialize.
 * GetSelectedDevice reads the business state machine, CreateFactory picks a factory by the
 * device's type id, and CreateCore combines both with a persistence manager for that device.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Rules;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Business.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Rules;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using System;
using System.Linq;
using Cyravex.Text;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator
{
    public class TelecontrolConfiguratorModule : IModule
    {
        #region fields
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly ServiceWrapper _serviceWrapper;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        /// <summary>
        /// Assigned only in Initialize, so it stays null until Prism has called it; the selection
        /// handler guards against that with a null-conditional call.
        /// </summary>
        private TelecontrolConfiguratorViewModel _mainViewModel;
        private readonly Cyravex.Talnedor.Base.UserSelection.Engine.Core.IUserSelectionService _userSelectionService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ISolutionGraphRepairService _solutionGraphRepairService;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IConfigurationWizardService _configurationWizardService;

        #endregion fields

        /// <summary>Initializes a new instance of the TelecontrolConfiguratorModule class.</summary>
        public TelecontrolConfiguratorModule(INavigationManager navigationManager, 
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
            Cyravex.Talnedor.Base.UserSelection.Engine.Core.IUserSelectionService userSelectionService,
            IPopupService popupService,
            IDeviceFactoryService deviceFactoryService,
            ISolutionGraphRepairService solutionGraphRepairService,
            IRulesManager rulesManager,
            IAppSettings appSettings, 
            ITextProvider<string> textProvider,
            ITechnicalCompareService technicalCompareService,
            IGroupService groupService,
            ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IConfigurationWizardService configurationWizardService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _changeTrackingService = changeTrackingService;
            _textAppComponent = textAppComponent;
            _stateMachineClientApplication = stateMachineClientApplication;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _userSelectionService = userSelectionService;
            _deviceFactoryService = deviceFactoryService;
            _solutionGraphRepairService = solutionGraphRepairService;

            _solutionGraph = solutionGraph;
            _commercialService = commercialService;
            _waitingPopUpService = waitingPopUpService;
            _localeAppComponent = localeAppComponent;
            _dialogService = dialogService;
            // productService and popupService are not kept as fields; later code reaches them only
            // through this wrapper, and CreateFactory takes the popup service back out of it.
            _serviceWrapper = new ServiceWrapper(_localeAppComponent, _solutionGraph, productService, _textAppComponent, popupService, deviceFactoryService);
            _appSettings = appSettings;
            _textProvider = textProvider;
            _technicalCompareService = technicalCompareService;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _configurationWizardService = configurationWizardService;

            // Rules are registered at construction, before Initialize runs; each module instance
            // adds a new TelecontrolRulesProvider to the rules manager.
            rulesManager.Add(new TelecontrolRulesProvider());
        }

        /// <summary>
        /// Creates the core for the configurator dependent on the device.
        /// </summary>
        private IUserSelectionConfiguratorCore CreateCore()
        {
            #region get device
            // May be null when neither the current nor the last DevicesSelectedState gives a
            // usable device.
            Device device = GetSelectedDevice();
            #endregion get device

            #region Create factory
            TelecontrolConfiguratorFactory factory = CreateFactory(device);
            #endregion Create factory

            #region Create Core
            // The same factory instance fills two constructor parameters, and the persistence
            // manager is created from this device and the user selection service.
            IUserSelectionConfiguratorCore core = new UserSelectionConfiguratorCore(
                UserSelectionPersistenceManager.CreateManagerWithPersistence(device, _userSelectionService),
                _changeTrackingService,
                factory,
                factory,
                _textAppComponent,
                _commercialService,
                _waitingPopUpService,
                _localeAppComponent,
                _dialogService,
                _userSelectionService);
            #endregion Create Core

            return core;
        }
        private TelecontrolConfiguratorFactory CreateFactory(Device device)
        {
            // Only the type id "Telecontrol" yields a factory; any other id, including other
            // industrial communication types that the fallback in GetSelectedDevice may return,
            // raises TelecontrolConfiguratorException naming that id.
            switch (device.DeviceTypeId)
            {
                case "Telecontrol":
                    return new TelecontrolConfiguratorFactory(_serviceWrapper, _dialogService, _serviceWrapper.PopupService, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService, _configurationWizardService);
                default:
                    throw new TelecontrolConfiguratorException("DeviceType " + device.DeviceTypeId + " is not supported.");
            }
        }

        private Device GetSelectedDevice()
        {
            #region Selection of DevicesSelectedState
            // The current state counts only when it is a DevicesSelectedState whose device has the
            // type id "Telecontrol"; any other current state makes the cast yield null and moves
            // on to the fallback.
            DevicesSelectedState currentState = _stateMachineClientBusiness.GetCurrentState() as DevicesSelectedState;
            if (null != currentState &&  currentState.Device.DeviceTypeId == "Telecontrol")
            {
                return currentState.Device;
            }
            #endregion Selection of DevicesSelectedState
            #region use last device
            // Fallback: the state machine's stored DevicesSelectedState is used only if its device
            // still exists in the solution graph and its type id is one of
            // DeviceTypes.IndustrialCommunication, a wider check than the "Telecontrol" one above,
            // so a stored device of another type in that set is returned here.
            var lastState = _stateMachineClientBusiness.GetState<DevicesSelectedState>();
            if (null != lastState && _solutionGraph.ExistsIdentifiable(lastState.Device) && DeviceTypes.IndustrialCommunication.GetAll().Contains(lastState.Device.DeviceTypeId))
            {
                return lastState.Device;
            }
            #endregion use last device

            // Null means no device could be chosen; callers receive it as is.
            return null;
        }
        #region Initialize
        /// <inheritdoc />
        /// <remarks>Contains all necessary Prism initialization code of this module.</remarks>
        public void Initialize()
        {
            // CreateCore and GetSelectedDevice are passed as method groups, so each call from the
            // view model reads the state machine again instead of using a device fixed at
            // initialization.
            _mainViewModel = new TelecontrolConfiguratorViewModel(CreateCore, GetSelectedDevice, _serviceWrapper, _userSelectionService);

            // The repairer's MustRepairSolutionGraph is handed to the solution graph repair
            // service as a callback.
            _solutionGraphRepairService.Regist(TelecontrolConfiguratorRepairer.MustRepairSolutionGraph);
            // This name must match the one IsThisModule compares against, since the subscriptions
            // below route events to this module by that string.
            _navigationManager.RegisterModule("TelecontrolConfigurator", _mainViewModel);

            // Project and portal selection feed the same handler; the filter lambdas drop events
            // for other application modules before the handler runs.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
            // Unselecting this module arrives through the messenger rather than the state machine,
            // and it resets the view model.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
        }

        private static bool IsThisModule(string appModule)
        {
            // Plain string equality, case-sensitive, against the name used for navigation
            // registration.
            return appModule == "TelecontrolConfigurator";
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the check from the subscription filter before resetting.
            if (IsThisModule(message.AppModule))
            {
                _mainViewModel.Reset();
            }
        }

        private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
        {
            if (!IsThisModule(state.AppModule))
                return;
            // Null-conditional call: a selection event arriving while _mainViewModel is still null
            // does nothing.
            _mainViewModel?.Refresh();
        }
        #endregion Initialize
    }
}
