/*
 * Builds and registers the WLAN distance configurator module. Initialize creates one shared
 * meta-info object, then builds the main view model and hands it the CreateCore and
 * GetSelectedDevice delegates so it can build cores on demand. It registers the view model under
 * the "WlanDistanceCalculator" key and adds a solution-graph repair check. It then subscribes to
 * application states and messages for that key, which refresh or reset the view model. CreateCore
 * looks up the selected device, picks a calculator factory for its device type and wraps both in a
 * user-selection core backed by persisted selections.
 */
using System;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator
{
    /// <summary>
    /// Prism module whose injected services are only stored by the constructor; no work happens
    /// until Initialize runs.
    /// </summary>
    public class WlanDistanceConfiguratorModule : IModule
    {
        #region Member and constructors

        //applicationServices
        private readonly INavigationManager                   _navigationManager;
        private readonly IMessenger                           _messenger;
        private readonly IChangeTrackingService               _changeTrackingService;
        private readonly ITextAppComponent                    _textAppComponent;
        private readonly ISolutionGraph                       _solutionGraph;
        private readonly ICommercialService                   _commercialService;
        private readonly IInfoWaitingPopUpService             _waitingPopUpService;
        private readonly IProductService                      _productService;
        private readonly ILocaleAppComponent                  _localeAppComponent;
        private readonly IDialogService                       _dialogService;
        private readonly IPrintManager                        _printManager;
        private readonly IStateMachineClientApplication       _stateMachineClientApplication;
        private readonly IUserSelectionService                _userSelectionService;
        private readonly IConfiguration                       _configuration;
        private readonly ISolutionGraphRepairService          _solutionGraphRepairService;
        private readonly IPopupService                        _popupService;
        private readonly IProductSpecificService              _productSpecificService;

        //product services
        private          WlanDistanceConfiguratorMainViewModel _mainViewModel;
        /// <summary>
        /// Created lazily by whichever of Initialize or CreateFactory runs first, so the view model
        /// and every factory share the same instance.
        /// </summary>
        private          WlanDistanceConfiguratorMetaInfos     _wlanDistanceConfiguratorMetaInfos;

        //businessLayer
        private readonly IStateMachineClientBusiness _businessStateMachineClient;

        public WlanDistanceConfiguratorModule(INavigationManager                   navigationManager,
                                               IMessenger                           messenger,
                                               IChangeTrackingService               changeTrackingService,
                                               ITextAppComponent                    textAppComponent,
                                               ISolutionGraph                       solutionGraph,
                                               ICommercialService                   commercialService,
                                               IInfoWaitingPopUpService             waitingPopUpService,
                                               IProductService                      productService,
                                               ILocaleAppComponent                  localeAppComponent,
                                               IDialogService                       dialogService,
                                               IPrintManager                        printManager,
                                               IStateMachineClientApplication       stateMachineClientApplication,
                                               IStateMachineClientBusiness          stateMachineClientBusiness,
                                               IUserSelectionService                userSelectionService,
                                               IConfiguration                       configuration,
                                               ISolutionGraphRepairService          solutionGraphRepairService,
                                               IPopupService                        popupService,
                                               IProductSpecificService              productSpecificService)
        {
            // Only stores the injected services; subscriptions and view model creation are left to
            // Initialize.
            _navigationManager             = navigationManager;
            _messenger                     = messenger;
            _changeTrackingService         = changeTrackingService;
            _textAppComponent              = textAppComponent;
            _solutionGraph                 = solutionGraph;
            _commercialService             = commercialService;
            _waitingPopUpService           = waitingPopUpService;
            _productService                = productService;
            _localeAppComponent            = localeAppComponent;
            _dialogService                 = dialogService;
            _printManager                  = printManager;
            _configuration                 = configuration;
            _stateMachineClientApplication = stateMachineClientApplication;
            _businessStateMachineClient    = stateMachineClientBusiness;
            _userSelectionService          = userSelectionService;
            _solutionGraphRepairService    = solutionGraphRepairService;
            _popupService                  = popupService;
            _productSpecificService        = productSpecificService;
        }

        #endregion

        #region UserSelection

        /// <summary>
        /// Called through the delegate given to the main view model, so a fresh core is built each
        /// time the view model asks. The selected device is resolved at call time, not when the
        /// module is initialized.
        /// </summary>
        private IUserSelectionConfiguratorCore CreateCore()
        {
            Device selectedDevice = GetSelectedDevice();

            // Device lookup comes first because both the factory choice and the persistence
            // manager depend on the same device instance.
            WlanDistanceCalculatorFactory factory = CreateFactory(selectedDevice);

            bool ignoreSelections = false;

            // The single factory instance is passed for two constructor parameters. The last
            // argument is the ignoreSelections flag, always false here.
            return new UserSelectionConfiguratorCore(UserSelectionPersistenceManager.CreateManagerWithPersistence(selectedDevice, _userSelectionService),
                                                     _changeTrackingService,
                                                     factory,
                                                     factory,
                                                     _textAppComponent,
                                                     _commercialService,
                                                     _waitingPopUpService,
                                                     _localeAppComponent,
                                                     _dialogService,
                                                     _userSelectionService,
                                                     ignoreSelections);
        }

        /// <summary>
        /// Expects a non-null device: DeviceTypeId is read without a null check, and
        /// GetSelectedDevice can return null when no matching device is found.
        /// </summary>
        private WlanDistanceCalculatorFactory CreateFactory(Device device)
        {
            // Repeats the lazy creation done in Initialize, so a factory built before Initialize
            // still gets meta infos, and neither path creates a second instance.
            if (_wlanDistanceConfiguratorMetaInfos == null)
            {
                _wlanDistanceConfiguratorMetaInfos = CreateWlanDistanceConfiguratorMetaInfos();
            }

            // Only the "IWLAN_DistanceCalculator" type is accepted, the same string
            // GetSelectedDevice filters on. Any other type, for example "Sinumerik828D", reaches
            // the throw below.
            if (device.DeviceTypeId == "IWLAN_DistanceCalculator")
            {
                return new WlanDistanceCalculatorFactory(_wlanDistanceConfiguratorMetaInfos);
            }

            throw new WlanDistanceConfiguratorException($"DeviceType {device.DeviceTypeId} is not supported.");
        }

        private WlanDistanceConfiguratorMetaInfos CreateWlanDistanceConfiguratorMetaInfos()
        {
            return new WlanDistanceConfiguratorMetaInfos(_solutionGraph,
                                             _productService,
                                             _localeAppComponent,
                                             _dialogService,
                                             _configuration,
                                             _printManager,
                                             _productSpecificService);
        }

        /// <summary>
        ///   Get current selected device from the business state machine
        /// </summary>
        private Device GetSelectedDevice()
        {
            // First choice is the current business state, used only when it is a
            // DevicesSelectedState whose device has the WLAN calculator type.
            var deviceSelectedState = _businessStateMachineClient.GetCurrentState() as DevicesSelectedState;

            if (null != deviceSelectedState && "IWLAN_DistanceCalculator" == deviceSelectedState.Device.DeviceTypeId)
            {
                return deviceSelectedState.Device;
            }

            // Fallback when the current state is some other state: a stored DevicesSelectedState
            // is used only if its device still exists in the solution graph and has the WLAN
            // calculator type.
            var deviceSelectedState2 = _businessStateMachineClient.GetState<DevicesSelectedState>();

            if (null != deviceSelectedState2
                && _solutionGraph.ExistsIdentifiable(deviceSelectedState2.Device)
                && "IWLAN_DistanceCalculator" == deviceSelectedState2.Device.DeviceTypeId)
            {
                return deviceSelectedState2.Device;
            }

            // Neither state qualified; callers such as CreateCore receive null.
            return null;
        }
        #endregion

        #region IModule

        private static bool IsThisModule(string appModule)
        {
            // Must match the key passed to RegisterModule in Initialize, since every subscription
            // filter and handler here uses this check.
            return appModule == "WlanDistanceCalculator";
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the subscription filter, so the reset still applies only to this module if
            // the handler is ever reached another way.
            if (IsThisModule(message.AppModule))
            {
                // _mainViewModel is not null-checked here; the handler is subscribed only after
                // Initialize assigns it.
                _mainViewModel.Reset();
            }
        }

        private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
        {
            if (!IsThisModule(state.AppModule))
                return;

            // Handles both ModuleInProjectSelectedState and ModuleInPortalSelectedState through
            // their shared ApplicationModuleSelectedState parameter type.
            _mainViewModel?.Refresh();
        }

        public void Initialize()
        {
            // Creates the meta infos before the view model so the view model and later factories
            // receive the same object.
            if (_wlanDistanceConfiguratorMetaInfos == null)
            {
                _wlanDistanceConfiguratorMetaInfos = CreateWlanDistanceConfiguratorMetaInfos();
            }

            // The two method groups are passed as delegates, so the core and device are resolved
            // lazily each time the view model invokes them.
            _mainViewModel = new WlanDistanceConfiguratorMainViewModel(CreateCore,
                                                                        GetSelectedDevice,
                                                                        _wlanDistanceConfiguratorMetaInfos,
                                                                        _userSelectionService,
                                                                        _popupService);
            // Registration happens only after the view model is fully constructed, so navigation
            // never sees a partly built module.
            _navigationManager.RegisterModule("WlanDistanceCalculator", _mainViewModel);

            var repairer = new WlanDistanceConfigurationRepairer();
            // Only the repairer's MustRepairSolutionGraph method is registered; the repairer
            // object is kept alive only through that delegate.
            _solutionGraphRepairService.Regist(repairer.MustRepairSolutionGraph);

            // Subscriptions come last, after _mainViewModel is assigned, because both handlers use
            // it. The filter lambdas limit delivery to this module's key.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
        }

        #endregion
    }
}
