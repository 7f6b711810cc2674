/*
 * Adapter contracts: a typed value with display text that raises INotifyPropertyChanged, and a
 * notification with a title and an Sts.Engine value.
 */
using Sts.Engine;
using System.ComponentModel;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    public interface ICpdElementAdapter<T> : INotifyPropertyChanged
    {
        string DisplayText { get; }

        T Value { get; set; }
    }

    internal interface ICpdNotification
    {
        string Title { get; }

        NotificationValue Value { get; }

        public event PropertyChangedEventHandler? PropertyChanged;

    }
}
