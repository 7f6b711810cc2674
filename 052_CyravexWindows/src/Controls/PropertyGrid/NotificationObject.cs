/*
 * Base class that raises PropertyChanged for a given property name, so derived types can notify
 * WPF bindings.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyravex.Windows.Controls.PropertyGrid;

public abstract class NotificationObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }
}
