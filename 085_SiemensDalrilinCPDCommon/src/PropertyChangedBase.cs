// Missing type of this part, written from its callers (086's TranslationSource, 089's filters and view models): change notification for bindings.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Raises <see cref="PropertyChanged"/> for the property whose name it is given (the caller's name by default).
    /// </summary>
    public abstract class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Stores the value and notifies when it differs from the stored one; returns whether it changed.
        /// </summary>
        protected bool SetAndNotify<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
