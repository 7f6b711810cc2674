/*
 * Shows a resizable modal statistic dialog when handed a ModuleInDialogSelectedState for
 * "MlfbStatistic", with a fresh MasterViewModel whose close and cancel signals are subscribed.
 * Both signals take one teardown path. The view model is unhooked and disposed, and then a message
 * to the application state machine either reselects the recorded background module in its project
 * or portal view or returns the application to waiting for input.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.SelectionTool.Admin.Tools.TSTAdmin.Module.Miscellaneous.Views.Dialogs;
using Cyravex.SelectionTool.Program.Modules.MlfbStatistic.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.MlfbStatistic
{
    public class MlfbStatisticModule : IModule
    {
        #region Fields

        private readonly IDialogService _dialogService;

        private readonly INavigationManager _navigationManager;

        private readonly IStateMachineClientApplication _stateMachineClientApplication;

        /// <summary>
        /// Recorded when the dialog opens so teardown knows which view and background module to
        /// return to. Teardown does not clear it.
        /// </summary>
        private ModuleInDialogSelectedState _lastDialogState;

        /// <summary>
        /// Null while no dialog is shown. It is set on open and reset to null by
        /// DisposeConverterArea.
        /// </summary>
        private MasterViewModel _mlfbStatisticMasterViewModel;

        #endregion

        #region c'tors and d'tors

        public MlfbStatisticModule(
            INavigationManager navigationManager,
            IDialogService dialogService)
        {
            _navigationManager = navigationManager;
            _dialogService = dialogService;

            // Resolved from the global service locator rather than injected, so it must be
            // registered before this module is constructed.
            _stateMachineClientApplication = ServiceLocation.ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns at once when no view model exists, so repeated calls do nothing. Handlers are
        /// removed before Dispose so the released view model no longer calls back into this module.
        /// </summary>
        private void DisposeConverterArea()
        {
            if (_mlfbStatisticMasterViewModel == null)
            {
                return;
            }

            _mlfbStatisticMasterViewModel.CloseSignal -= OnStatisticFinish;
            _mlfbStatisticMasterViewModel.CancelSignal -= OnStatisticCancel;
            _mlfbStatisticMasterViewModel.ToBeClosed = true;
            _mlfbStatisticMasterViewModel.Dispose();
            _mlfbStatisticMasterViewModel = null;
        }

        private void OnModuleInProjectSelectedState(ModuleInDialogSelectedState state)
        {
            // Null states and states for other modules are ignored. The module name is matched
            // exactly, case included.
            if (state != null && state.AppModule == "MlfbStatistic")
            {
                _lastDialogState = state;

                _mlfbStatisticMasterViewModel = new MasterViewModel(_dialogService);
                _mlfbStatisticMasterViewModel.CloseSignal += OnStatisticFinish;
                _mlfbStatisticMasterViewModel.CancelSignal += OnStatisticCancel;
                _dialogService.ShowModalDialog<MlfbStatistcDialog>(null, _mlfbStatisticMasterViewModel, DialogResizeModus.Resize);
            }
        }

        private void OnStatisticCancel()
        {
            DisposeConverterArea();

            // With no background module recorded, the application goes back to waiting for input.
            // Otherwise the view picks the message: view "Portal" with background module "X" sends
            // PortalModuleSelectedTechMessage for "X", and any view other than "Project" or
            // "Portal" sends nothing.
            if (_lastDialogState != null && !string.IsNullOrEmpty(_lastDialogState.BackgroundAppModule))
            {
                switch (_lastDialogState.View)
                {
                    case "Project":
                        _stateMachineClientApplication.Process(new Base.SelectionTool.Message.ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                        break;
                    case "Portal":
                        _stateMachineClientApplication.Process(new Base.SelectionTool.Message.PortalModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                        break;
                    default:
                        return;
                }
            }
            else
            {
                _stateMachineClientApplication.Process(new Base.SelectionTool.Message.ApplicationWaitingForInputMessage(this));
            }
        }

        /// <summary>
        /// Finishing and cancelling end the same way.
        /// </summary>
        private void OnStatisticFinish()
        {
            OnStatisticCancel();
        }

        public void Initialize()
        {
        }

        #endregion
    }
}
