using System;

namespace Cyravex.Base.Ui.Mvvm
{
    /// <summary>
    /// Command of the Base.Ui controls and view models: runs its delegate when it can execute; callers refresh
    /// its state with RaiseCanExecuteChanged. It is the Prism command under the name the Base.Ui code uses.
    /// </summary>
    public class DelegateCommand : Microsoft.Practices.Prism.Commands.DelegateCommand
    {
        public DelegateCommand(Action executeMethod)
            : base(executeMethod)
        {
        }

        /// <summary>
        /// A null canExecuteMethod means the command can always execute.
        /// </summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod ?? (() => true))
        {
        }
    }

    /// <summary>
    /// <see cref="DelegateCommand"/> with a typed parameter.
    /// </summary>
    public class DelegateCommand<T> : Microsoft.Practices.Prism.Commands.DelegateCommand<T>
    {
        public DelegateCommand(Action<T> executeMethod)
            : base(executeMethod)
        {
        }

        /// <summary>
        /// A null canExecuteMethod means the command can always execute.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod ?? (_ => true))
        {
        }
    }
}
