// Base of the program's view models: property-changed notification and the command/event registration hooks
// that derived view models override (they register in their constructors; Dispose unregisters once).
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Cyravex.Windows.Prism
{
    public interface IViewModelBase : INotifyPropertyChanged, IDisposable
    {
        void Refresh();

        void Reset();
    }

    public abstract class ViewModelBase : IViewModelBase
    {
        /// <summary>
        /// Makes Dispose run its unregistration only once.
        /// </summary>
        private bool _isDisposed;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True once Dispose has run.</summary>
        protected bool IsDisposed => _isDisposed;

        public virtual void Refresh()
        {
            RefreshCommands();
        }

        /// <summary>
        /// The base ignores updateObject and does a full Refresh.
        /// </summary>
        protected virtual void Refresh(object updateObject)
        {
            Refresh();
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// The flag is set before unregistering, so a Dispose called again from an unregister hook
        /// returns at once. Events are unregistered before commands.
        /// </summary>
        public virtual void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
            UnregistEvents();
            UnregistCommands();
        }

        protected virtual void RegistCommands()
        {
        }

        protected virtual void UnregistCommands()
        {
        }

        protected virtual void RegistEvents()
        {
        }

        protected virtual void UnregistEvents()
        {
        }

        protected virtual void RefreshCommands()
        {
        }

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The body must be a plain member access such as () => Name. Any other shape, for
            // example a boxing conversion, makes the cast throw InvalidCastException.
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        /// <summary>
        /// This only forwards to RaisePropertyChanged, so overriding that method changes this path
        /// too.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
