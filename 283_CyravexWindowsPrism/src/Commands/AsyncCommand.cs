// Commands whose handler returns a Task: Execute awaits it, and the command reports CanExecute false while
// it runs, so a second click does not start it again.
using System.Windows.Input;

namespace Cyravex.Windows.Prism
{
    public interface IAsyncCommand<in T> : ICommand
    {
        Task ExecuteAsync(T parameter);

        void RaiseCanExecuteChanged();
    }

    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private bool _isExecuting;

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter) => !_isExecuting && (_canExecute == null || _canExecute(parameter));

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }
            _isExecuting = true;
            RaiseCanExecuteChanged();
            try
            {
                await _execute(parameter);
            }
            finally
            {
                _isExecuting = false;
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter is T t ? t : default);

        async void ICommand.Execute(object parameter) => await ExecuteAsync(parameter is T t ? t : default);
    }

    public class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
            : base(o => execute(), canExecute == null ? null : o => canExecute())
        {
        }

        public Task ExecuteAsync() => ExecuteAsync(null);
    }

    // Runs an action with the command parameter (e.g. the text of the control that raised the key event).
    public class CommandHandler : ICommand
    {
        private readonly Action<object> _action;

        public CommandHandler(Action<object> action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _action(parameter);
    }
}
