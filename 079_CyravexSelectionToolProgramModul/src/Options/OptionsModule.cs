/*
 * Connects the options dialog to the application's navigation, state machine and messenger,
 * reacting only to states and messages for the "Options" key. The constructor builds one
 * MasterViewModel, which is kept for the module's lifetime, and an update monitor whose callback
 * closes the application on the restart step. Initialize registers that view model and subscribes
 * the handlers. When a dialog-selected state arrives, the tabs are rebuilt and the modal popup is
 * shown. Once it returns, the tabs are torn down and the state machine is sent back to the
 * background module. _popupWrapper is shared with the update callback so an open popup can be
 * closed first.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.SelectionTool.Program.Modules.Options.Core;
using Cyravex.SelectionTool.Program.Modules.Options.ViewModels;
using Cyravex.SelectionTool.Program.Modules.Options.Views;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.SelectionTool.Program.Modules.Options
{
    using System;
    using Base.SelectionTool.Services;
    using Cyravex.Base.SelectionTool.Message;
    using Cyravex.Base.SelectionTool.States;
    using Cyravex.Base.Prism.SelectionTool.Services;

    public class OptionsModule : IModule
    {
        /// <summary>
        /// Every incoming state and message is compared with this key, and it is also the name the
        /// view model is registered under in navigation.
        /// </summary>
        private const string OptionsModuleKey = "Options";

        private readonly IPopupService _popupService;
        private readonly IStateMachineClientApplication _applicationStateClient;
        private readonly INavigationManager _navigationManager;
        private readonly Messaging.IMessenger _messenger;
        private readonly MasterViewModel _masterViewModel;
        /// <summary>
        /// Non-null only while the modal popup is open, so the update callback can close it; at any
        /// other time the null-conditional call skips closing.
        /// </summary>
        private PopupWrapperViewModel _popupWrapper;

        public OptionsModule(AboutLicenseServiceWrapper serviceWrapper, IPopupService popupService, IStateMachineClientApplication stateMachineClientApplication, INavigationManager navigationManager, Messaging.IMessenger messenger, IUpdateService updateService, IApplicationTerminationService applicationTerminationService, IPostponeUpdateService postponeUpdateService)
        {
            _popupService = popupService;
            _applicationStateClient = stateMachineClientApplication;
            _navigationManager = navigationManager;
            _messenger = messenger;

            // Steps other than Restart are ignored; on Restart the open popup, if any, is closed
            // before the application is closed.
            UpdateProgressEventHandler closeAppAfterUpdateProgressed = delegate(ProgressEventArgs args)
            {
                if (UpdateSteps.Restart == args.CurrentUpdateStep)
                {
                    _popupWrapper?.CloseCommand.Execute();
                    applicationTerminationService.Close();
                }
            };

            UpdateProcessMonitoring updateProcessMonitoring = new UpdateProcessMonitoring(updateService, serviceWrapper.AppSettings, closeAppAfterUpdateProgressed, postponeUpdateService);

            // The same instance is reused for every opening of the popup; Refresh and Reset
            // rebuild and discard its tabs each time.
            _masterViewModel = new MasterViewModel(updateProcessMonitoring, serviceWrapper, _popupService);
        }


        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (message.AppModule == OptionsModuleKey)
            {
                // Reset unhooks the mall event and disposes all tabs.
                _masterViewModel.Reset();
            }
        }

        private void OnModuleInPortalSelectedState(ApplicationModuleSelectedState state)
        {
            // Null states and states for other modules leave the view model untouched.
            if (null == state || state.AppModule != OptionsModuleKey)
            {
                return;
            }
            _masterViewModel.Refresh();
        }

        /// <summary>
        /// Handle module activation state.
        /// </summary>
        /// <param name="state">Wrapped information depends on the type of state.</param>
        private void OnModuleInProjectSelectedState(ModuleInDialogSelectedState state)
        {
            if (null == state || state.AppModule != OptionsModuleKey)
            {
                return;
            }

            // Refresh must come before SelectTab, because tabs are looked up by header and the
            // list is empty until it is rebuilt.
            _masterViewModel.Refresh();

            _popupWrapper = new PopupWrapperViewModel(_masterViewModel);

            if (state.SubModule != null)
            {
                // SubModule is matched against tab header keys such as "Settings.Headers.Update";
                // an unknown name leaves the first tab selected.
                _masterViewModel.SelectTab(state.SubModule);
            }

            // The steps below run once the modal call returns; with no popup service they run at
            // once.
            _popupService?.ShowModal<OptionsPopup>(_popupWrapper);

            // Cleared so that a later restart step does not try to close a popup that is no longer
            // shown.
            _popupWrapper = null;

            _masterViewModel.Reset();
            // "Portal" sends a portal message and any other view sends a project message; both
            // pass BackgroundAppModule so the state machine returns to that module.
            if (state.View == "Portal")
            {
                _applicationStateClient.Process(new PortalModuleSelectedTechMessage(this, state.BackgroundAppModule));
            }
            else
            {
                _applicationStateClient.Process(new ProjectModuleSelectedTechMessage(this, state.BackgroundAppModule));
            }
        }

        private void OnSubModuleSelectedTechMessage(Base.Prism.SelectionTool.Messages.SelectSubmoduleTechMessage message)
        {
            _masterViewModel.SelectTab(message.SubModuleName);
        }

        /// <summary>
        /// Register module navigation.
        /// </summary>
        public void Initialize()
        {
            // Each subscription below carries a filter on OptionsModuleKey, so its handler sees
            // only this module's traffic.
            _navigationManager.RegisterModule(OptionsModuleKey, _masterViewModel);
            _applicationStateClient.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState, state => state.AppModule == OptionsModuleKey);
            _applicationStateClient.Subscribe<ModuleInDialogSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == OptionsModuleKey);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == OptionsModuleKey);
            _messenger.Subscribe<Base.Prism.SelectionTool.Messages.SelectSubmoduleTechMessage>(OnSubModuleSelectedTechMessage, message => message.AppModule == OptionsModuleKey);
        }
    }
}
