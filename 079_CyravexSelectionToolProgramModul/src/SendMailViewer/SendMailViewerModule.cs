/*
 * Opens the mail-sending popup when the state machine enters a module-in-dialog state for
 * "SendMailViewer", then hands control back to the module that was in the background. Initialize
 * subscribes the handler with a filter on the module name. The handler builds a MasterViewModel
 * from the state's additional information, refreshes it, shows it in the popup and resets it once
 * the call returns. It then sends a portal or project selection message, depending on the state's
 * view, so the background module becomes active again.
 */
using System;

using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.SelectionTool.Program.Modules.SendMailViewer.ViewModels;
using Cyravex.SelectionTool.Program.Modules.SendMailViewer.Views;
using Cyravex.Windows.Prism.Popup;

using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.SelectionTool.Program.Modules.SendMailViewer
{
    public class SendMailViewerModule : IModule
    {
        private readonly IPopupService _popupService;
        private readonly IStatisticsService _statisticsService;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;

        public SendMailViewerModule(IPopupService popupService, IStatisticsService statisticsService, IStateMachineClientApplication stateMachineClientApplication)
        {
            _popupService = popupService;
            _statisticsService = statisticsService;
            _stateMachineClientApplication = stateMachineClientApplication;
        }

        private void OnModuleInDialogSelectedState(ModuleInDialogSelectedState state)
        {
            // This repeats the subscription filter, so a direct call with a null state or another
            // module's state does nothing.
            if (state is null || state.AppModule != "SendMailViewer")
            {
                return;
            }
            
            var masterViewModel = new MasterViewModel(state.AdditionalInformation, _popupService, _statisticsService);
            masterViewModel.Refresh();

            // With no popup service nothing is shown, but Reset and the return message still run.
            _popupService?.ShowModal<SendMailViewerPopup>(masterViewModel);

            masterViewModel.Reset();

            var currentView = state.View;
            var backgroundModule = state.BackgroundAppModule;

            // Only the exact view name "Portal" returns to the portal; any other value, null
            // included, returns to the project module.
            if (currentView == "Portal")
            {
                _stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(this, backgroundModule));
                return;
            }

            _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, backgroundModule));
        }

        public void Initialize()
        {
            // The state machine applies the filter, and the handler checks the module name again.
            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnModuleInDialogSelectedState, state => state.AppModule == "SendMailViewer");
        }
    }
}
