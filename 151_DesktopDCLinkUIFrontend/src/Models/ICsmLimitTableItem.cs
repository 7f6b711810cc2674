/*
 * Describes a limit-table row that exposes an output current and its display texts, with change
 * notification.
 */
using System.ComponentModel;

namespace Desktop.DCLink.UI.Frontend.Models
{
    public interface ICsmLimitTableItem : INotifyPropertyChanged
    {
        double OutputCurrent { get; }
        string UnitText { get; }
        string CurrentText { get; }
    }
}
