using System;
using System.Windows.Input;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    /// <summary>
    /// Command for synchronous execution.
    /// </summary>
    /// <typeparam name="T">Type of parameter.</typeparam>
    public class SynchronousDelegateCommand<T> : ICommand
    {
        /// <summary>
        /// The execute method.
        /// </summary>
        private readonly Action<T> _executeMethod;

        /// <summary>
        /// The check can execute method.
        /// </summary>
        private readonly Func<T, bool> _canExecuteMethod;

        /// <summary>
        /// Creates a new instance of <see cref="SynchronousDelegateCommand{T}" /> class.
        /// </summary>
        /// <param name="executeMethod">
        /// The execute method.
        /// </param>
        public SynchronousDelegateCommand(Action<T> executeMethod) : this(executeMethod, c => true)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="SynchronousDelegateCommand{T}" /> class.
        /// </summary>
        /// <param name="executeMethod">
        /// The execute method.
        /// </param>
        /// <param name="canExecuteMethod">
        /// The can execute method.
        /// </param>
        public SynchronousDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        /// <inheritdoc />
        public bool CanExecute(object parameter)
        {
            // Unlike DelayedDelegateCommand, the check runs on the calling thread and its result
            // is returned directly, with no caching.
            return _canExecuteMethod((T)parameter);
        }

        /// <inheritdoc />
        public void Execute(object parameter)
        {
            _executeMethod((T)parameter);
        }

        /// <summary>
        /// CanExecuteChanged is raised only when RaiseCanExecuteChanged is called explicitly; no
        /// requery happens on its own.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
