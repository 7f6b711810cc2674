// Stand-in for Prism's Microsoft.Practices.Prism.Commands.DelegateCommandBase, written from its callers:
// an ICommand that runs its delegates and raises CanExecuteChanged on the thread it was created on.
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly Func<object, Task> _executeMethod;
        private readonly Func<object, bool> _canExecuteMethod;
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        protected DelegateCommandBase(Func<object, Task> executeMethod, Func<object, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        /// <summary>
        /// The handlers are held strongly here, while Prism's DelegateCommandBase keeps
        /// CanExecuteChanged handlers through weak references, so a subscriber here stays reachable
        /// until it unsubscribes.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => OnCanExecuteChanged();

        protected virtual void OnCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler == null)
            {
                return;
            }
            if (_synchronizationContext != null && _synchronizationContext != SynchronizationContext.Current)
            {
                _synchronizationContext.Post(_ => handler(this, EventArgs.Empty), null);
            }
            else
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected async Task Execute(object parameter) => await _executeMethod(parameter);

        protected bool CanExecute(object parameter) => _canExecuteMethod(parameter);

        async void ICommand.Execute(object parameter) => await Execute(parameter);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);
    }
}
