using System;
using System.ComponentModel;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

/// <summary>
/// Base for objects that report changes of their properties.
/// </summary>
[Serializable]
public abstract class NotifyingObject : INotifyPropertyChanged
{
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected void FirePropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
