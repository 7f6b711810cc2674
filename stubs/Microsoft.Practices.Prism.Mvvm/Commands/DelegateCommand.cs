// Stand-in for Prism's Microsoft.Practices.Prism.Commands.DelegateCommand and DelegateCommand<T>,
// written from their callers: Execute runs the delegate, CanExecute asks the can-execute delegate
// (true when none is given), FromAsyncHandler wraps a Task-returning handler.
namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand : DelegateCommandBase
    {
        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => { executeMethod(); return Task.CompletedTask; }, o => canExecuteMethod())
        {
            ArgumentNullException.ThrowIfNull(executeMethod);
            ArgumentNullException.ThrowIfNull(canExecuteMethod);
        }

        protected DelegateCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), o => canExecuteMethod())
        {
            ArgumentNullException.ThrowIfNull(executeMethod);
            ArgumentNullException.ThrowIfNull(canExecuteMethod);
        }

        public static DelegateCommand FromAsyncHandler(Func<Task> executeMethod) => new DelegateCommand(executeMethod, () => true);

        public static DelegateCommand FromAsyncHandler(Func<Task> executeMethod, Func<bool> canExecuteMethod) => new DelegateCommand(executeMethod, canExecuteMethod);

        public virtual Task Execute() => Execute(null);

        public virtual bool CanExecute() => CanExecute(null);
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, o => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => { executeMethod(Convert(o)); return Task.CompletedTask; }, o => canExecuteMethod(Convert(o)))
        {
            ArgumentNullException.ThrowIfNull(executeMethod);
            ArgumentNullException.ThrowIfNull(canExecuteMethod);
        }

        protected DelegateCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod(Convert(o)), o => canExecuteMethod(Convert(o)))
        {
            ArgumentNullException.ThrowIfNull(executeMethod);
            ArgumentNullException.ThrowIfNull(canExecuteMethod);
        }

        public static DelegateCommand<T> FromAsyncHandler(Func<T, Task> executeMethod) => new DelegateCommand<T>(executeMethod, o => true);

        public static DelegateCommand<T> FromAsyncHandler(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod) => new DelegateCommand<T>(executeMethod, canExecuteMethod);

        public virtual Task Execute(T parameter) => base.Execute(parameter);

        public virtual bool CanExecute(T parameter) => base.CanExecute(parameter);

        // A command parameter from XAML may arrive as text ("True", "3"); value types get converted, null gives default.
        private static T Convert(object parameter)
        {
            // Prism's DelegateCommand<T> throws in its constructor when T is a non-nullable value
            // type, and it casts the parameter as it is; this stub accepts value types and
            // converts a parameter of another type with ChangeType.
            if (parameter is T value)
            {
                return value;
            }
            if (parameter == null)
            {
                return default;
            }
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)System.Convert.ChangeType(parameter, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
