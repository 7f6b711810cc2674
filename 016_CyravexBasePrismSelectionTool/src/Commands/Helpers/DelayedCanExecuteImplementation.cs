/*
 * Answers CanExecute without blocking. The first query starts the check on the STA task scheduler
 * and returns false. The result is then cached, and CanExecuteChanged is raised on the WPF
 * dispatcher so callers query again and get the cached value. ClearResult drops the cache so that
 * the next query starts a fresh check.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cyravex.Threading.Tasks;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers
{
    /// <summary>
    /// Implementation for delayed can execute behavior.
    /// </summary>
    internal class DelayedCanExecuteImplementation
    {
        private readonly object _lockObject = new object();

        private bool? _cachedCanExecuteResult;
        private bool _isCheckingCanExecute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute<T>(Func<T, bool> checkAction, object parameter)
        {
            if (_cachedCanExecuteResult != null)
            {
                return _cachedCanExecuteResult.Value;
            }

            lock (_lockObject)
            {
                // A check that is already running answers false instead of starting a second one.
                if (_isCheckingCanExecute)
                {
                    return false;
                }

                _isCheckingCanExecute = true;
            }

            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        _cachedCanExecuteResult = checkAction((T)parameter);
                        // Raising the event before the flag is reset means a handler that calls
                        // ClearResult during the blocking dispatcher Invoke keeps the fresh
                        // result.
                        RaiseCanExecuteChanged();
                    }
                    finally
                    {
                        lock (_lockObject)
                        {
                            _isCheckingCanExecute = false;
                        }
                    }
                },
                CancellationToken.None,
                TaskCreationOptions.None,
                StaTaskScheduler.Default).ConfigureAwait(false);

            return false;
        }

        public void ClearResult()
        {
            lock (_lockObject)
            {
                // Clearing is ignored while a check runs, so its result stays cached once it is
                // written.
                if (!_isCheckingCanExecute)
                {
                    _cachedCanExecuteResult = null;
                }
            }
        }

        private void RaiseCanExecuteChanged()
        {
            // Once dispatcher shutdown has begun, the event is not raised.
            if (Application.Current.Dispatcher.HasShutdownStarted)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }
}
