/*
 * Registers a configurator page with the navigation manager under "SimaticNetSoftwareConfigurator"
 * and keeps its main view model in step with application state. The constructor stores the
 * injected services and builds one meta-info object that every factory shares. Initialize then
 * creates the view model, hands it CreateCore and GetSelectedDevice as delegates, and subscribes
 * to two selection states and one unselect message. Each core is built on demand from the
 * currently selected device, which picks the factory and the persistence manager. Selecting this
 * module in a project or portal refreshes the view model, and unselecting it resets the view
 * model.
 */
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator
{
    public class SimaticNetSoftwareConfiguratorModule : IModule
    {
        private readonly INavigationManager _navigationManager;
        private readonly IMessenger _messenger;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _businessStateMachineClient;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IProductService _productService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;

        /// <summary>
        /// Null until Initialize runs; the handlers that use it are only subscribed after it is
        /// assigned there.
        /// </summary>
        private SimaticNetSoftwareConfiguratorViewModel _mainViewModel;
        /// <summary>
        /// Built once in the constructor and shared by every factory that CreateFactory makes.
        /// </summary>
        private readonly SimaticNetSoftwareConfiguratorMetaInfos _metaInfos;
        private readonly IUserSelectionService _userSelectionService;

        public SimaticNetSoftwareConfiguratorModule(
            INavigationManager navigationManager,
            IMessenger messenger,
            IStateMachineClientApplication stateMachineClientApplication,
            IStateMachineClientBusiness businessStateMachineClient,
            ISolutionGraph solutionGraph,
            ILocaleAppComponent localeAppComponent,
            IChangeTrackingService changeTrackingService,
            ITextAppComponent textAppComponent,
            IProductService productService,
            ICommercialService commercialService,
            IDialogService dialogService,
            IPopupService popupService,
            IInfoWaitingPopUpService waitingPopUpService,
            IUserSelectionService userSelectionService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _stateMachineClientApplication = stateMachineClientApplication;
            _businessStateMachineClient = businessStateMachineClient;
            _solutionGraph = solutionGraph;
            _localeAppComponent = localeAppComponent;
            _changeTrackingService = changeTrackingService;
            _textAppComponent = textAppComponent;
            _productService = productService;
            _commercialService = commercialService;
            _dialogService = dialogService;
            _waitingPopUpService = waitingPopUpService;
            _userSelectionService = userSelectionService;
            _popupService = popupService;
            // Must come after the assignments above, because CreateMetaInfos reads _solutionGraph,
            // _localeAppComponent, _businessStateMachineClient and _productService.
            _metaInfos = CreateMetaInfos();
        }

        /// <summary>
        /// Builds a fresh core for whichever device is selected at call time. A new persistence
        /// manager is created for that device on each call, and the same factory instance fills two
        /// constructor parameters.
        /// </summary>
        private IUserSelectionConfiguratorCore CreateCore()
        {
            var device = GetSelectedDevice();
            var factory = CreateFactory(device);

            return new UserSelectionConfiguratorCore(UserSelectionPersistenceManager.CreateManagerWithPersistence(device, _userSelectionService), _changeTrackingService, factory, factory, _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService, _userSelectionService);
        }

        /// <summary>
        /// Only the "SimaticNetSoftware" type id gets a factory. Any other id ends in
        /// SimaticNetSoftwareConfiguratorException, including another industrial-communication type
        /// that GetSelectedDevice can return from the retained state.
        /// </summary>
        private SimaticNetSoftwareConfiguratorFactory CreateFactory(Device device)
        {
            if (device.DeviceTypeId == "SimaticNetSoftware")
            {
                return new SimaticNetSoftwareConfiguratorFactory(_metaInfos);
            }
            throw new SimaticNetSoftwareConfiguratorException("DeviceType " + device.DeviceTypeId + " is not supported.");
        }

        private SimaticNetSoftwareConfiguratorMetaInfos CreateMetaInfos()
        {
            return new SimaticNetSoftwareConfiguratorMetaInfos(_solutionGraph, _localeAppComponent, _businessStateMachineClient, _productService);
        }

        /// <summary>
        /// First looks at the business state machine's current state and uses its device only if
        /// that state is a DevicesSelectedState for "SimaticNetSoftware".
        /// </summary>
        private Device GetSelectedDevice()
        {
            var state = _businessStateMachineClient.GetCurrentState() as DevicesSelectedState;
            if (null != state && state.Device.DeviceTypeId == "SimaticNetSoftware")
            {
                return state.Device;
            }

            // Fallback to the retained DevicesSelectedState: its device must still exist in the
            // solution graph, and its type must be one of the industrial-communication types. If
            // neither check matches, the method returns null.
            var retainedState = _businessStateMachineClient.GetState<DevicesSelectedState>();
            if (null != retainedState && _solutionGraph.ExistsIdentifiable(retainedState.Device) && DeviceTypes.IndustrialCommunication.GetAll().Contains(retainedState.Device.DeviceTypeId))
            {
                return retainedState.Device;
            }

            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match on the name that Initialize registers; all three
        /// subscriptions and both handlers filter on it.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return appModule == "SimaticNetSoftwareConfigurator";
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (IsThisModule(message.AppModule))
            {
                _mainViewModel.Reset();
            }
        }

        /// <summary>
        /// Both the project and the portal state arrive here, so each must derive from
        /// ApplicationModuleSelectedState. The null-conditional call does nothing if the view model
        /// does not exist yet.
        /// </summary>
        private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
        {
            if (!IsThisModule(state.AppModule))
            {
                return;
            }

            _mainViewModel?.Refresh();
        }

        public void Initialize()
        {
            // CreateCore and GetSelectedDevice are passed as delegates rather than as results.
            // Device lookup and core creation therefore run each time the view model invokes them,
            // not once here.
            _mainViewModel = new SimaticNetSoftwareConfiguratorViewModel(CreateCore, GetSelectedDevice, _userSelectionService, _dialogService, _popupService);
            _navigationManager.RegisterModule("SimaticNetSoftwareConfigurator", _mainViewModel);
            // The filter lambdas limit delivery to this module's name, so other modules' selection
            // states and messages never reach the handlers.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
        }
    }
}
