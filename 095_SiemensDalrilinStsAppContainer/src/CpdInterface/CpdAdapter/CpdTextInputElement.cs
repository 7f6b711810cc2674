using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Sts.Engine;
using Sts.Engine.VirtualUI;
using System;
using System.ComponentModel;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    /// <summary>
    ///     Adapter for text input element.
    /// </summary>
    public class CpdTextInputElement : ICpdElementAdapter<string>, INotifyPropertyChanged
    {
        /// <summary>
        ///     element of the ATS APP.
        /// </summary>
        private readonly TextInputElement textInputElement;

        /// <summary>
        ///     Error message in notification element of the text input element.
        /// </summary>
        private string notificationMessage;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CpdTextInputElement" /> class.
        /// </summary>
        /// <param name="textInputElement">
        ///     <see cref="TextInputElement" /> element
        /// </param>
        /// <param name="notificationService">A generic notification service.</param>
        public CpdTextInputElement(TextInputElement textInputElement, INotificationService notificationService)
        {
            // Both arguments are required. The exception is raised with an empty parameter name.
            if (notificationService == null || textInputElement == null) throw new ArgumentNullException(string.Empty);

            this.textInputElement = textInputElement;
            this.textInputElement.PropertyChanged += this.TextInputElement_PropertyChanged;
            // Only these two validation topics, keyed by this element's Id, reach this adapter.
            // Both share one handler, so the last message received is the one shown.
            notificationService.Subscribe(new NotificationTopic("Error_ValueIsRequired", textInputElement.Id), this.NotificationHandle);
            notificationService.Subscribe(new NotificationTopic("Error_CharacterLimitPassed", textInputElement.Id), this.NotificationHandle);
        }

        /// <summary>
        ///     Gets or sets notification text (errors).
        /// </summary>
        public string NotificationMessage
        {
            get => this.notificationMessage;
            internal set
            {
                this.notificationMessage = value;
                // Every assignment raises a change, even when the text is the same.
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.NotificationMessage)));
            }
        }

        /// <summary>
        ///     Gets display text label (display text of the parameter element and unit).
        /// </summary>
        public string DisplayText => this.textInputElement.DisplayText;

        /// <summary>
        ///     Gets or sets value of the text input element.
        /// </summary>
        public string Value
        {
            // The text is returned exactly as the engine stores it, with no conversion or
            // fallback.
            get => this.textInputElement.Value;
            set
            {
                // Setting the same text sends nothing to the engine and keeps any message already
                // shown.
                if (this.Value.Equals(value))
                    return;
                // A new entry clears the old validation message before the engine receives it.
                // This way no message about the previous text stays on screen.
                this.NotificationMessage = string.Empty;
                this.textInputElement.UpdateValue(value);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether gets visibility range of the element.
        /// </summary>
        public bool IsVisible => this.textInputElement.IsVisible;

        /// <summary>
        ///     Gets a value indicating whether gets enable status of the element.
        /// </summary>
        public bool IsEnabled => this.textInputElement.IsEnabled;

        /// <summary>
        ///     Gets unit of the text input element.
        /// </summary>
        public string Unit => this.textInputElement.Unit;

        /// <summary>
        ///     gets notification handle.
        /// </summary>
        /// <param name="message">message</param>
        private void NotificationHandle(string message)
        {
            // The setter already raises a change on each assignment, so a repeated identical
            // message still reaches the view.
            this.NotificationMessage = message;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.NotificationMessage)));
        }

        /// <summary>
        ///     Called when property is changed in element.
        /// </summary>
        /// <param name="sender">sender of this event.</param>
        /// <param name="e">event arguments.</param>
        private void TextInputElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any engine change re-raises all five bound properties. NotificationMessage is
            // included so the view re-reads it after every engine update.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Value)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.DisplayText)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.NotificationMessage)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsVisible)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsEnabled)));
        }

        /// <summary>
        ///     Property changed event to update view.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
