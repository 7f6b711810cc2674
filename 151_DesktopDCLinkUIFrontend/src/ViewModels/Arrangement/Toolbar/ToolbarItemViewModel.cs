/*
 * Base toolbar entry that binds one arrangement operation to a command. CanExecute asks the
 * operation about the shared arrangement state. Executing builds an input, runs the operation and
 * hands the result to the callback. Subclasses override CreateInput to gather extra input, or
 * return null to cancel.
 */
using System;
using Microsoft.Practices.Prism.Commands;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Operation;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.Toolbar
{
    public class ToolbarItemViewModel
    {
        private readonly ArrangementState _state;
        private readonly IOperation _operation;
        private readonly Action<OperationResult> _applyResultCallback;

        public DelegateCommand Command { get; }
        public Type OperationType => _operation.GetType();

        /// <summary>
        /// The icon is hidden whenever the state is a chassis arrangement.
        /// </summary>
        public bool IsIconVisible => !_state.IsChassisArrangement();

        public ToolbarItemViewModel(ArrangementState state, IOperation operation, Action<OperationResult> applyResultCallback)
        {
            _state = state;
            _operation = operation;
            _applyResultCallback = applyResultCallback;

            Command = new DelegateCommand(ExecuteCommand, CanExecuteCommand);
        }

        private bool CanExecuteCommand() => _operation.CanExecute(_state);

        private void ExecuteCommand()
        {

            // A null input means the user cancelled, so neither Execute nor the callback runs.
            var currentOperation = CreateInput();
            if (currentOperation != null)
            {
                var result = _operation.Execute(currentOperation);
                _applyResultCallback(result);
            }
        }

        protected virtual OperationInput CreateInput()
        {
            return new OperationInput { State = _state };
        }
    }
}
