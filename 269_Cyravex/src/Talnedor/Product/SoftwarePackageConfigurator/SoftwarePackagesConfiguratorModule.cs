/*
 * Wires the software-packages screen into the application. The constructor only stores the
 * injected services. Initialize must run before any state or message arrives: it builds the single
 * master view model, registers it with the navigation manager under the key "IpcSoftwarePackages",
 * and subscribes the handlers. After that, when the state machine enters a module-selected state
 * for that key, in either the project or the portal context, the view model is refreshed. When an
 * unselect message for the same key arrives, the view model is reset.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.SoftwarePackageConfigurator.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Base.Prism.SelectionTool.Services;
using IStateMachineClientApplication = Cyravex.Base.SelectionTool.Services.IStateMachineClientApplication;

namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator
{
    /// <summary>
    /// The module class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SoftwarePackagesConfiguratorModule : IModule
    {
        private readonly ITstServiceWrapper _serviceWrapper;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineApplication;
        private readonly Business.SelectionTool.Services.IStateMachineClientBusiness _stateMachineBusiness;
        private readonly IMessenger _messenger;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IChangeTrackingService _changeTrackingService;

        /// <summary>
        /// Stays null until Initialize runs, so the handlers below depend on Initialize having been
        /// called first.
        /// </summary>
        private SoftwarePackagesConfiguratorMasterViewModel _softwarePackagesConfiguratorMasterViewModel;

        /// <summary>
        /// Initializes the module. Registers all parts.
        /// </summary>
        public SoftwarePackagesConfiguratorModule(ITstServiceWrapper serviceWrapper,
                        INavigationManager navigationManager,
                        IStateMachineClientApplication stateMachineApplication,
                        Business.SelectionTool.Services.IStateMachineClientBusiness stateMachineBusiness,
                        IMessenger messenger,
                        IDialogService dialogService,
                        IPopupService popupService,
                        IChangeTrackingService changeTrackingService)
        {
            _serviceWrapper = serviceWrapper;
            _navigationManager = navigationManager;
            _stateMachineApplication = stateMachineApplication;
            _stateMachineBusiness = stateMachineBusiness;
            _messenger = messenger;
            _dialogService = dialogService;
            _popupService = popupService;
            _changeTrackingService = changeTrackingService;
        }

        /// <summary>
        /// Initializes module specific things.
        /// </summary>
        public void Initialize()
        {
            // Only the dialog, popup, business state-machine and change-tracking services plus the
            // service wrapper go to the view model. The navigation manager, application state
            // machine and messenger are used only for the wiring below.
            _softwarePackagesConfiguratorMasterViewModel = new SoftwarePackagesConfiguratorMasterViewModel(
                _serviceWrapper,
                _dialogService,
                _popupService,
                _stateMachineBusiness,
                _changeTrackingService);

            // The same key string is used in every filter and handler check below, so renaming it
            // in one place alone would stop refresh and reset from firing.
            _navigationManager.RegisterModule(
                "IpcSoftwarePackages",
                _softwarePackagesConfiguratorMasterViewModel);

            // The filter casts each incoming state to the shared base type
            // ApplicationModuleSelectedState to read AppModule. Both subscriptions share one
            // handler because the project and portal states carry the same module information.
            _stateMachineApplication.Subscribe<ModuleInProjectSelectedState>(
                OnModuleSelectedState,
                state => ((ApplicationModuleSelectedState)state).AppModule == "IpcSoftwarePackages");

            _stateMachineApplication.Subscribe<ModuleInPortalSelectedState>(
                OnModuleSelectedState,
                state => ((ApplicationModuleSelectedState)state).AppModule == "IpcSoftwarePackages");

            // Filtering on AppModule means messages about other modules never reach the handler.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(
                OnAppModuleUnselectedTechMessage,
                message => message.AppModule == "IpcSoftwarePackages");
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the key test from the subscription filter, so a call with any other module
            // name leaves the view model untouched.
            if (message.AppModule == "IpcSoftwarePackages")
            {
                _softwarePackagesConfiguratorMasterViewModel.Reset();
            }
        }

        private void OnModuleSelectedState(ApplicationModuleSelectedState state)
        {
            RefreshViewModel(state.AppModule);
        }

        /// <summary>
        /// Refresh runs only for the matching key, so the master view model reloads only when this
        /// module becomes the selected one.
        /// </summary>
        private void RefreshViewModel(string appModule)
        {
            if (appModule == "IpcSoftwarePackages")
            {
                _softwarePackagesConfiguratorMasterViewModel.Refresh();
            }
        }
    }
}
