/*
 * Implements ICommand over delegates for UI binding. The generic class casts the bound parameter
 * to TParameter, and the non-generic one ignores it to wrap parameterless actions. CanExecute
 * falls back to true when no predicate is given, and CanExecuteChanged fires only when
 * RaiseCanExecuteChanged is called.
 */
using System.Diagnostics;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Common
{
    [DebuggerStepThrough]
    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeAction)
            : base (_ => executeAction?.Invoke())
        {

        }
        /// <summary>
        /// A null canExecuteFunc is treated as always executable through the ?? true.
        /// </summary>
        public DelegateCommand(Action executeAction, Func<bool> canExecuteFunc)
            : base(_ => executeAction?.Invoke(), _ => canExecuteFunc?.Invoke() ?? true)
        {

        }
    }

    [DebuggerStepThrough]
    public class DelegateCommand<TParameter> : ICommand
    {
        #region field

        /// <summary>
        /// Built by the private constructor with both delegates null, so it always reports
        /// executable and does nothing when executed.
        /// </summary>
        public static ICommand Empty { get; } = new DelegateCommand<TParameter>();

        private readonly Action<TParameter> m_ExecuteAction;
        private readonly Func<TParameter, bool> m_CanExecuteFunc;

        #endregion
        #region ctor

        private DelegateCommand()
        {
        }

        public DelegateCommand(Action<TParameter> executeAction)
        {
            m_ExecuteAction = executeAction;
            m_CanExecuteFunc = _ => true;
        }

        public DelegateCommand(Action<TParameter> executeAction, Func<TParameter, bool> canExecuteFunc)
        {
            m_ExecuteAction = executeAction;
            // A null predicate is replaced here so CanExecute never depends on the
            // null-conditional fallback.
            m_CanExecuteFunc = canExecuteFunc ?? new Func<TParameter, bool>(_ => true);
        }

        #endregion

        #region ICommand

        /// <summary>
        /// A parameter that is not a TParameter throws on the cast, as does null when TParameter is
        /// a non-nullable value type.
        /// </summary>
        public bool CanExecute(object parameter) => m_CanExecuteFunc?.Invoke((TParameter)parameter) ?? true;

        public void Execute(object parameter) => m_ExecuteAction?.Invoke((TParameter)parameter);

        /// <summary>
        /// Zwingt den Command das <see cref="CanExecute(object)"/> neu zu prüfen.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Not linked to CommandManager.RequerySuggested, so bound controls re-query CanExecute
        /// only when RaiseCanExecuteChanged is called.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        #endregion
    }
}
