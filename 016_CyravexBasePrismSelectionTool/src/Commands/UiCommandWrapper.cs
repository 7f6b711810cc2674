/*
 * Adapts a business command to WPF ICommand, forwarding CanExecute and Execute to it and, when a
 * keyboard service is given, taking keyboard focus away during execution.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business;

namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    public class UiCommandWrapper : ICommand
    {
        private readonly ITstCommand _command;
        private readonly IKeyboardService _keyboardService;

        public UiCommandWrapper(ITstCommand command, IKeyboardService keyboardService = null)
        {
            _command = command;
            _keyboardService = keyboardService;
        }

        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // The focused element is captured first and handed back afterwards; if the command
            // throws, focus is not restored.
            var lastFocusedElement = Keyboard.FocusedElement;
            _keyboardService?.ClearFocus();
            _command.Execute(parameter);
            _keyboardService?.Focus(lastFocusedElement);
        }

        /// <summary>
        /// CanExecuteChanged fires only through this method, not from changes in the wrapped
        /// command.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CanExecuteChanged;
    }
}
