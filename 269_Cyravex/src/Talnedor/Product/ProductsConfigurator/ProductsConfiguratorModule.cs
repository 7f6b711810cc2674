/*
 * Registers the products configurator as an application module and builds its per-device
 * configurator core on demand. The constructor stores the injected services and creates one
 * meta-info object, which is shared by the factories and the main view model. Initialize creates
 * the view model, passing CreateCore and GetSelectedDevice as callbacks. It then registers the
 * view model with the navigation manager and subscribes to the module-selected states and the
 * module-unselected message. Selecting this module in a project or portal refreshes the view
 * model, and unselecting it resets the view model. The device comes from the current
 * DevicesSelectedState, and only two device type ids are accepted.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using Cyravex.Talnedor.Product.ProductsConfigurator.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using System;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.ProductsConfigurator
{
    public class ProductsConfiguratorModule : IModule
    {
        private readonly IStateMachineClientBusiness _businessStateMachineClient;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly ProductsConfiguratorMetaInfos _metaInfos;
        private readonly INavigationManager _navigationManager;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IPopupService _popupService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        /// <summary>
        /// Null until Initialize runs; both event handlers use it.
        /// </summary>
        private ProductsConfiguratorMainViewModel _mainViewModel;


        public ProductsConfiguratorModule(INavigationManager navigationManager, IMessenger messenger, IChangeTrackingService changeTrackingService,
            ITextAppComponent textAppComponent, ISolutionGraph solutionGraph, ICommercialService commercialService,
            IInfoWaitingPopUpService waitingPopUpService, IProductService productService,
            ILocaleAppComponent localeAppComponent, IDialogService dialogService,
            IStateMachineClientApplication stateMachineClientApplication, IStateMachineClientBusiness stateMachineClientBusiness,
            IUserSelectionService userSelectionService, IPopupService popupService)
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
            // Must stay after every field assignment, because CreateMetaInfos reads those fields
            // and would otherwise pass nulls.
            _metaInfos = CreateMetaInfos();
        }

        /// <summary>
        /// Called by the view model on each refresh and builds a new core every time. Throws
        /// ArgumentNullException when no device is selected, and passes the one factory instance
        /// for both of its factory parameters.
        /// </summary>
        private IUserSelectionConfiguratorCore CreateCore()
        {
            var device = GetSelectedDevice();
            ArgumentNullException.ThrowIfNull(device, nameof(device));
            var factory = CreateFactory(device);

            return new UserSelectionConfiguratorCore(UserSelectionPersistenceManager.CreateManagerWithPersistence(device, _userSelectionService),
                _changeTrackingService, factory, factory, _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService,
                _userSelectionService);
        }

        /// <summary>
        /// These device type ids are repeated in ProductsConfiguratorMainViewModel.GetPages, so
        /// adding a type requires a matching case there. Any other id throws
        /// ProductsConfiguratorException.
        /// </summary>
        private ProductsConfiguratorFactory CreateFactory(Device device)
        {
            return device.DeviceTypeId switch
            {
                "S7_1500_Software_Controller" => new SoftwareControllerConfiguratorFactory(_metaInfos),
                "OpenDevelopmentKit" => new OpenDevelopmentKitConfiguratorFactory(_metaInfos),
                _ => throw new ProductsConfiguratorException("DeviceType " + device.DeviceTypeId + " is not supported.")
            };
        }

        private ProductsConfiguratorMetaInfos CreateMetaInfos()
        {
            var returnValue = new ProductsConfiguratorMetaInfos(_solutionGraph, _productService,
                _localeAppComponent, _textAppComponent, _businessStateMachineClient, _changeTrackingService);
            return returnValue;
        }

        /// <summary>
        /// Returns null whenever the current business state is not a DevicesSelectedState,
        /// including when a device was selected in an earlier state.
        /// </summary>
        private Device? GetSelectedDevice()
        {
            var currentState = _businessStateMachineClient.GetCurrentState() as DevicesSelectedState;
            return currentState?.Device;
        }

        #region IModule

        /// <summary>
        /// The view model is created before the subscriptions because both handlers dereference it.
        /// </summary>
        public void Initialize()
        {
            // Main view model
            _mainViewModel = new ProductsConfiguratorMainViewModel(CreateCore, GetSelectedDevice, _metaInfos, _userSelectionService, _popupService);
            _navigationManager.RegisterModule(ProductsConfiguratorMainViewModel.ApplikationModuleName, _mainViewModel);

            // Both selected states share one handler; the filter lambda and the handler's own
            // check test the same module name.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>((OnModuleInProjectOrPortalSelectedState), state => IsThisModule(state.AppModule));
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>((OnModuleInProjectOrPortalSelectedState), state => IsThisModule(state.AppModule));
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, m => IsThisModule(m.AppModule));
        }

        /// <summary>
        /// Plain string equality, so the match is ordinal and case-sensitive.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return appModule == ProductsConfiguratorMainViewModel.ApplikationModuleName;
        }

        /// <summary>
        /// Repeats the subscription filter's module check before resetting the view model.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (!IsThisModule(message.AppModule))
            {
                return;
            }

            _mainViewModel.Reset();
        }

        private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
        {
            if (!IsThisModule(state.AppModule))
            {
                return;
            }

            _mainViewModel?.Refresh();
        }

        #endregion


    }
}
