/*
 * Opens the environment debugger as a modal dialog when the state machine reports a dialog state
 * for "Environment-Debugger", and hands control back to the state machine once the dialog signals
 * close or cancel. Initialize subscribes the handler. The handler stores the triggering state and
 * a new MasterViewModel. The close handler tears that view model down and uses the stored state to
 * choose the next state message.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger.Views;
using Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger.ViewModels;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger
{
    public class EnvironmentDebuggerModule : IModule
    {
        #region Attributes

        private readonly IDialogService _dialogService;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        /// <summary>
        /// Set each time the dialog opens and read on close to pick the module to return to; the
        /// next opening overwrites it.
        /// </summary>
        private ModuleInDialogSelectedState _lastDialogState;
        private MasterViewModel _masterViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor (Used for IoC)
        /// </summary>
        public EnvironmentDebuggerModule(IDialogService dialogService)
        {
            _dialogService = dialogService;

            // Resolved through the service locator rather than the constructor, so
            // ServiceLocator.Current must be configured before this module is constructed.
            _stateMachineClientApplication = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
        }
        #endregion

        #region Methods

        private void OnEnvironmentDebuggerClosed()
        {
            // CloseSignal and CancelSignal both lead here; the null check makes any call after the
            // first teardown do nothing.
            if (null == _masterViewModel)
            {
                return;
            }

            // Handlers are detached before Dispose so the discarded view model no longer calls
            // back into this module.
            _masterViewModel.CloseSignal -= OnEnvironmentDebuggerClosed;
            _masterViewModel.CancelSignal -= OnEnvironmentDebuggerClosed;
            _masterViewModel.ToBeClosed = true;
            _masterViewModel.Dispose();
            _masterViewModel = null;

            if (null == _lastDialogState)
            {
                return;
            }

            // A non-empty BackgroundAppModule returns to that project module; otherwise the
            // application goes back to waiting for input.
            if (!string.IsNullOrEmpty(_lastDialogState.BackgroundAppModule))
            {
                _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
            }
            else
            {
                _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
            }
        }

        private void OnModuleInDialogSelectedState(ModuleInDialogSelectedState state)
        {
            // Repeats the module-name check of the subscription filter and also rejects a null
            // state.
            if (null == state || state.AppModule != "Environment-Debugger")
            {
                return;
            }

            _lastDialogState = state;
            _masterViewModel = new MasterViewModel();
            _masterViewModel.Refresh();

            _masterViewModel.CloseSignal += OnEnvironmentDebuggerClosed;
            _masterViewModel.CancelSignal += OnEnvironmentDebuggerClosed;

            _dialogService.ShowModalDialog<MasterWindow>(null, _masterViewModel, DialogResizeModus.No);
        }

        /// <summary>
        /// Is called if the module is initialize.
        /// </summary>
        public void Initialize()
        {
            _stateMachineClientApplication.Subscribe(new Action<ModuleInDialogSelectedState>(OnModuleInDialogSelectedState), state => state.AppModule == "Environment-Debugger");
        }
        #endregion
    }
}
