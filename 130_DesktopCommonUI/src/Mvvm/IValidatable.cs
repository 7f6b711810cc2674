/*
 * Declares a readable and writable IsValid flag on an object that raises property-change
 * notifications.
 */
using System.ComponentModel;

namespace Desktop.Common.UI.Mvvm
{
    public interface IValidatable : INotifyPropertyChanged
    {
        bool IsValid { get; set; }
    }
}
