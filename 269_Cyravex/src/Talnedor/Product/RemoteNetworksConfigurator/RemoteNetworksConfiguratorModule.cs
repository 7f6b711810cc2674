/*
 * Prism module that wires the remote networks configurator into the application. The constructor
 * stores the injected services and builds one shared ServiceWrapper. Initialize creates the main
 * view model, registers it for navigation, registers a solution-graph repair check and subscribes
 * to selection and unselection events. The view model receives CreateCore and GetSelectedDevice as
 * delegates, so the device is looked up and a fresh configurator core is built each time the view
 * model refreshes, not once at startup. Application-state events for this module refresh the view
 * model, and an unselect message resets it.
 */
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Text;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.State;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Base.SelectionTool.Services;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Messaging;
using Cyravex.Base.Locale;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator
{
    public class RemoteNetworksConfiguratorModule :IModule
    {
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// Built once in the constructor and shared by the factory and the view model, so every
        /// core and page this module creates works against the same wrapper instance.
        /// </summary>
        private readonly ServiceWrapper _serviceWrapper;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IPopupService _popupService;
        private readonly IDeviceFactoryService _deviceFactoryService;
	    private readonly ISolutionGraphRepairService _solutionGraphRepairService;

        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;

        /// <summary>
        /// Set only by Initialize; the event handlers below read it, so it stays null until
        /// Initialize has run.
        /// </summary>
        private RemoteNetworksViewModel _mainViewModel;

        public RemoteNetworksConfiguratorModule(INavigationManager navigationManager, IMessenger messenger, IChangeTrackingService changeTrackingService,
            ITextAppComponent textAppComponent, ISolutionGraph solutionGraph, ICommercialService commercialService,
            IInfoWaitingPopUpService waitingPopUpService, IProductService productService, ILocaleAppComponent localeAppComponent,
            IDialogService dialogService, IStateMachineClientApplication stateMachineClientApplication,
            IStateMachineClientBusiness stateMachineClientBusiness, IUserSelectionService userSelectionService, IPopupService popupService,
            IDeviceFactoryService deviceFactoryService, ISolutionGraphRepairService solutionGraphRepairService,
            IAppSettings appSettings, ITextProvider<string> textProvider, ITechnicalCompareService technicalCompareService,
            IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _changeTrackingService = changeTrackingService;

            _textAppComponent = textAppComponent;
            _stateMachineClientApplication = stateMachineClientApplication;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _userSelectionService = userSelectionService;
            _popupService = popupService;
            _deviceFactoryService = deviceFactoryService;
            _solutionGraphRepairService = solutionGraphRepairService;
            _solutionGraph = solutionGraph;
            _commercialService = commercialService;

            _waitingPopUpService = waitingPopUpService;

            _localeAppComponent = localeAppComponent;
            _dialogService = dialogService;
            
            _appSettings = appSettings;
            _textProvider = textProvider;

            _technicalCompareService = technicalCompareService;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;

            // productService is used only here and is not kept in a field; the wrapper also
            // carries the popup service that CreateFactory later reads back through PopupService.
            _serviceWrapper = new ServiceWrapper(_localeAppComponent, _solutionGraph, productService, _textAppComponent,
                popupService, deviceFactoryService);
        }

        /// <summary>
        /// Builds a new configurator core for the currently selected device, which drives both the
        /// persistence manager and the choice of factory; the same factory object is passed for two
        /// constructor parameters. RemoteNetworksViewModel.Refresh calls GetSelectedDevice and
        /// returns early on null before it invokes this delegate.
        /// </summary>
        private IUserSelectionConfiguratorCore CreateCore()
        {
            var device = GetSelectedDevice();

            var factory = CreateFactory(device);

            return new UserSelectionConfiguratorCore(
                UserSelectionPersistenceManager.CreateManagerWithPersistence(device, _userSelectionService),
                _changeTrackingService, factory, factory, _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent,
                _dialogService, _userSelectionService, false);
        }

        /// <summary>
        /// Chooses the factory by exact device type id. Only "RemoteNetworks" is handled; any other
        /// id, such as one accepted by the IndustrialCommunication fallback in GetSelectedDevice,
        /// ends in RemoteNetworksConfiguratorException with the id in the message.
        /// </summary>
        private RemoteNetworksFactory CreateFactory(Device device)
        {
            if (device.DeviceTypeId == "RemoteNetworks")
			    return new RemoteNetworksFactory(_serviceWrapper, _dialogService, _serviceWrapper.PopupService, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService,_userSelectionService,_changeTrackingService, _waitingPopUpService, _deviceFactoryService);

            throw new RemoteNetworksConfiguratorException("DeviceType " + device.DeviceTypeId + " is not supported.");
        }

        /// <summary>
        /// Returns the device to configure, or null when neither lookup finds one. The current
        /// state wins when it is a DevicesSelectedState for a "RemoteNetworks" device. Otherwise
        /// the stored DevicesSelectedState is used if its device still exists in the solution graph
        /// and its type id is one of the IndustrialCommunication types.
        /// </summary>
        private Device GetSelectedDevice()
        {
            // Städtype kann mehrere Remote Device Typen enthalten. Wir bevorzugen an dieser Stelle den aktuellen Kontext.
            var deviceSelectedState = _stateMachineClientBusiness.GetCurrentState() as DevicesSelectedState;
            if (null != deviceSelectedState)
            {
                if (deviceSelectedState.Device.DeviceTypeId == "RemoteNetworks")
                {
                    return deviceSelectedState.Device;
                }
            }

            // Versuchen aus bestehendem zustand das gerät zu holen.
            var stateDevices = _stateMachineClientBusiness.GetState<DevicesSelectedState>();
            // The existence check rejects a stored state whose device is no longer in the solution
            // graph; this fallback accepts the whole IndustrialCommunication list, not only
            // "RemoteNetworks".
            if (null != stateDevices && _solutionGraph.ExistsIdentifiable(stateDevices.Device) &&
                DeviceTypes.IndustrialCommunication.GetAll().Contains(stateDevices.Device.DeviceTypeId))
            {
                return stateDevices.Device;
            }

            return null;
        }

        #region IModule Members

        /// <summary>
        /// The view model is created before the subscriptions, so it is already assigned when any
        /// subscribed handler runs.
        /// </summary>
        public void Initialize()
        {
            _mainViewModel = new RemoteNetworksViewModel(CreateCore, GetSelectedDevice, _serviceWrapper, _userSelectionService,
                _dialogService, _popupService, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger,
                _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService,
                _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

            // The name registered here is the same constant IsThisModule compares against, so
            // navigation and event filtering stay keyed to one value.
            _navigationManager.RegisterModule(RemoteNetworksViewModel.ApplicationModuleName, _mainViewModel);

            //repairs
            _solutionGraphRepairService.Regist(RemoteNetworksConfiguratorRepairer.MustRepairSolutionGraph);

            // Project and portal selection states both go to the same handler; the filter lambda
            // limits delivery to this module's name.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>
                (OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>
                (OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));

            // Unselection arrives as a messenger message rather than a state and leads to a reset
            // of the view model.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                message => IsThisModule(message.AppModule));
        }

        /// <summary>
        /// Exact, case-sensitive string comparison against ApplicationModuleName.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return appModule == RemoteNetworksViewModel.ApplicationModuleName;
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the subscription filter, so the handler still only acts for this module if
            // it is called without that filter.
            if (IsThisModule(message.AppModule))
            {
                _mainViewModel.Reset();
            }
        }

        /// <summary>
        /// Refreshes the view model, which re-reads the selected device and rebuilds the core; the
        /// null-conditional call skips this if Initialize has not yet assigned the view model.
        /// </summary>
        private void OnModuleInProjectOrPortalSelectedState ( ApplicationModuleSelectedState state )
        {
            if ( !IsThisModule( state.AppModule ) )
                return;

            _mainViewModel?.Refresh();
        }
        #endregion
    }
}
