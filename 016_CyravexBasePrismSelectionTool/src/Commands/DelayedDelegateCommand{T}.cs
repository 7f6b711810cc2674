using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Logging;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    /// <typeparam name="T">Type of the parameter.</typeparam>
    public class DelayedDelegateCommand<T> : ICommand
    {
        /// <summary>
        /// The check can execute method.
        /// </summary>
        private readonly Func<T, bool> _canExecuteMethod;

        /// <summary>
        /// The implementation for delayed can execute behavior.
        /// </summary>
        private readonly DelayedCanExecuteImplementation _delayedImplementation;

        /// <summary>
        /// The execute method.
        /// </summary>
        private readonly Func<T, Task> _executeMethod;

        /// <summary>
        /// The _can execute changed handlers.
        /// </summary>
        private List<WeakReference> _canExecuteChangedHandlers;

        /// <summary>
        /// The synchronous <see cref="DelegateCommand{T}"/>.
        /// </summary>
        private ICommand _synchronous;

        /// <summary>
        /// Creates a new instance of <see cref="DelayedDelegateCommand{T}" />
        /// </summary>
        /// <param name="executeMethod">Delegate to execute when Execute is called on the command.</param>
        /// <param name="canExecuteMethod">Delegate to execute when CanExecute is called on the command.</param>
        public DelayedDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            // Every CanExecute call goes through this helper, which answers false until a
            // background check has cached a result and then raises CanExecuteChanged.
            _delayedImplementation = new DelayedCanExecuteImplementation();
            _delayedImplementation.CanExecuteChanged += DelayedImplementationCanExecuteChanged;
            
            // Wrap the execute method for asynchronous execution.
            _executeMethod = o => {
                executeMethod(o);
                return Task.Delay(0);
            };
            _canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Gets the synchronous version of this command.
        /// </summary>
        public ICommand Synchronous => _synchronous ?? (_synchronous = DelegateCommand<T>.FromAsyncHandler(_executeMethod, _canExecuteMethod));

        /// <summary>
        /// Enables ICommand.CanExecute
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        /// <returns>A value indicating whether the command can execute its delegate.</returns>
        public bool CanExecute(object parameter)
        {
            return _delayedImplementation.CanExecute(_canExecuteMethod, parameter);
        }

        /// <summary>
        /// Raised when the Delegate returns a different value on a call to CanExecute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Handlers are held by weak reference, so a subscriber that nobody else keeps
                // alive is not kept alive by this command and simply stops being called.
                WeakEventHandlerManager.AddWeakReferenceHandler(ref _canExecuteChangedHandlers, value, 2);
            }

            remove
            {
                WeakEventHandlerManager.RemoveWeakReferenceHandler(_canExecuteChangedHandlers, value);
            }
        }

        /// <summary>
        /// Executes the command delegate.
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        async void ICommand.Execute(object parameter)
        {
            // ICommand.Execute is async void, so an exception that escaped here would go
            // unobserved; it is logged instead of being rethrown to the caller.
            try
            {
                await Execute(parameter);
            }
            catch (Exception e)
            {
                GLog.Error(e);
            }
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public virtual async Task Execute(object parameter)
        {
            // The cast throws InvalidCastException when the parameter is not a T, and also when it
            // is null and T is a non-nullable value type.
            await _executeMethod((T)parameter);
        }

        /// <summary>
        /// Raises <see cref="CanExecuteChanged"/> on the UI thread so every 
        /// command invoker can requery <see cref="ICommand.CanExecute"/> to 
        /// check if the <see cref="DelegateCommand{T}"/> can execute.
        /// </summary>
        private void OnCanExecuteChanged()
        {
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, _canExecuteChangedHandlers);
        }

        /// <summary>
        /// Re-evaluates the can execute state of the delegate.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // The cached result is dropped so the next CanExecute starts a fresh background check.
            // While a check is still running the cache is kept, and the running check writes the
            // next result.
            _delayedImplementation.ClearResult();
            OnCanExecuteChanged();
        }

        /// <summary>
        /// Fires after a background check has stored its result. Clearing first means the following
        /// requery starts another check, so invokers may see the command go false again for a
        /// moment.
        /// </summary>
        private void DelayedImplementationCanExecuteChanged(object sender, EventArgs e)
        {
            RaiseCanExecuteChanged();
        }
    }
}
