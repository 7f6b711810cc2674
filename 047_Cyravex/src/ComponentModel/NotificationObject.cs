// Base of objects that notify property changes (missing from the tree; value objects of the product configurators
// derive from it through this namespace).
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyravex.ComponentModel
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
