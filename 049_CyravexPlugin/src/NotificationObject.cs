/*
 * Base for bindable objects: derived classes call OnPropertyChanged from a property setter, and
 * the caller's member name becomes the reported property.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using System.Runtime.CompilerServices;

namespace Cyravex.Plugin
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;
    }
}
