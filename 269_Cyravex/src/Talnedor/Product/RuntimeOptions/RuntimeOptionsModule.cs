/*
 * Wires the RuntimeOptions product into the shell. Initialize builds one MasterViewModel from the
 * injected dialog, popup, accessory-type and configuration-wizard services, and registers it with
 * the navigation manager under the key "RuntimeOptions". It then subscribes to two application
 * states and one messenger message, each filtered to that same key. The shared view model is
 * refreshed when the module becomes selected in a project or in the portal, and reset when it is
 * unselected. Initialize must run before any of these handlers, because they all use the view
 * model it creates.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.RuntimeOptions.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using System;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.RuntimeOptions
{
    /// <summary>
    ///     Module loader for the product 'RuntimeOptions'.
    /// </summary>
    public class RuntimeOptionsModule : IModule
    {
        private readonly IStateMachineClientApplication _applicationStateClient;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// Not readonly because it is created in Initialize rather than in the constructor; the
        /// three handlers depend on it having been set there.
        /// </summary>
        private MasterViewModel _masterViewModel;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IConfigurationWizardService _configurationWizardService;

        public RuntimeOptionsModule(INavigationManager navigationManager, IMessenger messenger, IStateMachineClientApplication stateMachineClientApplication, IDialogService dialogService, IPopupService popupService, IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService)
        {
            _dialogService = dialogService;
            _popupService = popupService;
            _navigationManager = navigationManager;
            _messenger = messenger;
            _applicationStateClient = stateMachineClientApplication;
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
        }

        /// <summary>
        ///     Initializes the module <see cref="RuntimeOptionsModule" />.
        /// </summary>
        public void Initialize()
        {
            _masterViewModel = new MasterViewModel(_dialogService, _popupService, _accessoryTypeService, _configurationWizardService);
            _navigationManager.RegisterModule("RuntimeOptions", _masterViewModel);

            // Both selected states lead to the same Refresh, so selecting the module from a
            // project or from the portal leaves the view model in the same state.
            _applicationStateClient.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == "RuntimeOptions");
            _applicationStateClient.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState, state => state.AppModule == "RuntimeOptions");
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == "RuntimeOptions");
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the subscription filter, so a call for any other module returns without
            // touching the view model.
            if (message.AppModule != "RuntimeOptions") { return; }
            _masterViewModel.Reset();
        }

        private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
        {
            // Same guard as above; a state for another module is ignored.
            if (state.AppModule != "RuntimeOptions") { return; }
            _masterViewModel.Refresh();
        }

        private void OnModuleInProjectSelectedState(ModuleInProjectSelectedState state)
        {
            if (state.AppModule != "RuntimeOptions") { return; }
            _masterViewModel.Refresh();
        }
    }
}
