/*
 * Opens the device import dialog whenever the application state machine enters a dialog state
 * addressed to this module, then hands control back. Initialize subscribes the handler. The
 * handler pairs the service-located solution graph with the one carried in the state's load
 * result, and may show that result's popup message. It then shows the master view modally,
 * disposes its view model and sends one message to the application state machine: either back to
 * the background module named in the state, or to waiting for input.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Program.Modules.DeviceImport.View;
using Cyravex.SelectionTool.Program.Modules.DeviceImport.ViewModel;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using System;

namespace Cyravex.SelectionTool.Program.Modules.DeviceImport
{
    public class DeviceImportModule : IModule
    {
        private readonly IPopupService _popupService;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IStatisticsService _statisticsService;
        private MasterViewModel _deviceImportViewModel;
        /// <summary>
        /// Kept from the triggering state so that the message sent after the dialog can read its
        /// BackgroundAppModule.
        /// </summary>
        private ModuleInDialogSelectedState _lastDialogState;

        public DeviceImportModule(IPopupService popupService,
                                  IStateMachineClientBusiness stateMachineClientBusiness,
                                  IStateMachineClientApplication stateMachineClientApplication,
                                  IStatisticsService statisticsService)
        {
            _popupService = popupService;
            _stateMachineClientApplication = stateMachineClientApplication;
            _statisticsService = statisticsService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
        }

        private void OnModuleInDialogSelectedState(ModuleInDialogSelectedState state)
        {
            // Repeats the subscription filter, so a null state or one for another module is
            // ignored.
            if (null == state || state.AppModule != nameof(DeviceImportModule))
            {
                return;
            }

            _lastDialogState = state;

            var in_SolutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            // The as cast gives null when AdditionalInformation is missing or of another type;
            // then the second graph is null and no popup appears, yet the dialog still opens.
            LoadTiaSolutionResult result = state.AdditionalInformation as LoadTiaSolutionResult;

            ISolutionGraph out_SolutionGraph = result?.SolutionGraph;

            if (result?.IsValid == true)
            {
                PopupToShow popupToShow = result.PopupToShow;
                if (popupToShow != null)
                {
                    _popupService.ShowMessage(popupToShow.Title, popupToShow.Description, popupToShow.PopupButtons, popupToShow.PopupIcon);
                }
            }

            // The view model gets the service-located graph as input and the loaded graph as
            // output; a new one is built for each dialog and refreshed before display.
            _deviceImportViewModel = new MasterViewModel(in_SolutionGraph, out_SolutionGraph,
                _stateMachineClientBusiness, _statisticsService);
            _deviceImportViewModel.Refresh();
            _popupService?.ShowModal<MasterView>(_deviceImportViewModel);
            // Once ShowModal returns, the view model is disposed and the field cleared, so no
            // instance outlives its dialog.
            _deviceImportViewModel.Dispose();
            _deviceImportViewModel = null;

            if (null == _lastDialogState)
            {
                return;
            }

            // A null or empty background module leaves nothing to return to, so the application is
            // put into waiting for input.
            if (!string.IsNullOrEmpty(_lastDialogState.BackgroundAppModule))
            {
                _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
            }
            else
            {
                _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
            }
        }

        public void Initialize()
        {
            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnModuleInDialogSelectedState, state => state.AppModule == nameof(DeviceImportModule));
        }
    }
}
