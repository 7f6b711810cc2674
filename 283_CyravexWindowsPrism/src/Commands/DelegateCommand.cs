// The program's DelegateCommand: Prism's command under this namespace, so that view models using
// Cyravex.Windows.Prism and those using Prism hand the same command type around.
namespace Cyravex.Windows.Prism
{
    public class DelegateCommand : Microsoft.Practices.Prism.Commands.DelegateCommand
    {
        public DelegateCommand(Action executeMethod)
            : base(executeMethod)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        {
        }
    }

    public class DelegateCommand<T> : Microsoft.Practices.Prism.Commands.DelegateCommand<T>
    {
        public DelegateCommand(Action<T> executeMethod)
            : base(executeMethod)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        {
        }

        public Task Execute() => Execute(default(T));

        public bool CanExecute() => CanExecute(default(T));
    }
}
