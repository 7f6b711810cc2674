/*
 * Presents an input element as a read-only view that forwards its display text, value and unit,
 * and shows validation messages from a notification service. The constructor subscribes one
 * handler to two error keys paired with the element's Id, and that handler stores the message and
 * raises PropertyChanged. Any property change on the wrapped element is re-raised for Value,
 * DisplayText and NotificationMessage.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Sts.Engine;
using System;
using System.ComponentModel;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    public class CpdReadonlyElement<T>
    {
        private readonly InputElement<T> inputElement;
        private readonly INotificationService notificationService;

        public string DisplayText => inputElement.DisplayText;

        public T Value => inputElement.Value;

        private string notificationMessage;
        public string NotificationMessage
        {
            get => notificationMessage;
            // Only code in this assembly, such as NotificationHandle, can set the message, and
            // each set raises a change for it.
            internal set
            {
                notificationMessage = value;
                PropertyChanged?.Invoke(this, new(nameof(NotificationMessage)));
            }
        }

        public string Unit => inputElement.Unit;

        public CpdReadonlyElement(InputElement<T> inputElement, INotificationService notificationService)
        {
            this.inputElement = inputElement ?? throw new ArgumentNullException(string.Empty);
            this.inputElement.PropertyChanged += InputElement_PropertyChanged;
            this.notificationService = notificationService;
            // Both subscriptions pair an error key with this element's Id and share one handler.
            this.notificationService.Subscribe(new("Error_ValueIsRequired", inputElement.Id), NotificationHandle);
            this.notificationService.Subscribe(new("Error_ValueOutOfRangeWithUnits", inputElement.Id), NotificationHandle);
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Ignores which property changed in the wrapped element and reports all three forwarded
        /// properties each time.
        /// </summary>
        private void InputElement_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new(nameof(Value)));
            PropertyChanged?.Invoke(this, new(nameof(DisplayText)));
            PropertyChanged?.Invoke(this, new(nameof(NotificationMessage)));
        }

        private void NotificationHandle(string message)
        {
            NotificationMessage = message;
            PropertyChanged?.Invoke(this, new(nameof(NotificationMessage)));
        }
    }
}
