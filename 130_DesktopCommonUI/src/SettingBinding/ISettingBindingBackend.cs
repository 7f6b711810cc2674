/*
 * Declares a string-keyed indexer with string values on an object that raises property-change
 * notifications.
 */
using System.ComponentModel;

namespace Desktop.Common.UI.SettingBinding
{
    public interface ISettingBindingBackend : INotifyPropertyChanged
    {
        string this[string key] { get; set; }
    }
}
