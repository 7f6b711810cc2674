using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Sts.Engine;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    /// <summary>
    /// Adapter for numeric input element.
    /// </summary>
    public class CpdNumericInputElement : ICpdElementAdapter<double>, INotifyPropertyChanged
    {
        /// <summary>
        /// numeric element of the ATS APP.
        /// </summary>
        private readonly NumericInputElement numericInputElement;

        /// <summary>
        /// Error message in notification element of the numeric input element.
        /// </summary>
        private string notificationMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="CpdNumericInputElement"/> class.
        /// </summary>
        /// <param name="numericInputElement"><see cref="NumericInputElement"/> element</param>
        /// <param name="notificationService">notification service</param>
        public CpdNumericInputElement(NumericInputElement numericInputElement, INotificationService notificationService)
        {
            if (numericInputElement == null || notificationService == null)
            {
                // Both arguments are required. The exception is raised with an empty parameter
                // name.
                throw new ArgumentNullException(string.Empty);
            }

            this.numericInputElement = numericInputElement;
            this.numericInputElement.PropertyChanged += this.NumericInputElement_PropertyChanged;
            // Only these two validation topics, keyed by this element's Id, reach this adapter.
            // Both share one handler, so the last message received is the one shown.
            notificationService.Subscribe(new NotificationTopic("Error_ValueIsRequired", numericInputElement.Id), this.NotificationHandle);
            notificationService.Subscribe(new NotificationTopic("Error_ValueOutOfRangeWithUnits", numericInputElement.Id), this.NotificationHandle);
        }

        /// <summary>
        /// Called when property is changed in element.
        /// </summary>
        /// <param name="sender">sender of this event.</param>
        /// <param name="e">event arguments.</param>
        private void NumericInputElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any engine change re-raises all seven bound properties, including MinimumValue and
            // MaximumValue, so range bindings refresh too.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplayText)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NotificationMessage)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsVisible)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MinimumValue)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MaximumValue)));
        }

        /// <summary>
        /// Gets or sets notification text (error messages).
        /// </summary>
        public string NotificationMessage
        {
            get => this.notificationMessage;
            // Every assignment raises a change, even when the text is the same.
            internal set
            {
                this.notificationMessage = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NotificationMessage)));
            }
        }

        /// <summary>
        /// Gets display label (display text of the numeric element and unit).
        /// </summary>
        public string DisplayText => this.numericInputElement.DisplayText;

        /// <summary>
        /// Gets a value indicating whether gets visibility range of the element.
        /// </summary>
        public bool IsVisible => this.numericInputElement.IsVisible;

        /// <summary>
        /// Gets a value indicating whether gets enable status of the element.
        /// </summary>
        public bool IsEnabled => this.numericInputElement.IsEnabled;

        /// <summary>
        /// Gets minimum value range of the numeric element.
        /// </summary>
        public double MinimumValue => this.numericInputElement.MinimumValue;

        /// <summary>
        /// Gets maximum value range of the numeric element.
        /// </summary>
        public double MaximumValue => this.numericInputElement.MaximumValue;

        /// <summary>
        /// Gets id of the element.
        /// </summary>
        public string Id => this.numericInputElement.Id;

        /// <summary>
        /// Gets unit of the numeric element.
        /// </summary>
        public string Unit => this.numericInputElement.Unit;

        /// <summary>
        /// Gets or sets value of the numeric element.
        /// </summary>
        public double Value
        {
            // The engine keeps the value as text, parsed with the invariant culture so "1.5" reads
            // the same under any UI culture. Empty or unparsable text reads as 0.
            get => double.TryParse(this.numericInputElement.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
            set
            {
                // NaN stands for an empty field and is sent as an empty string. Other numbers are
                // formatted invariantly, for example 2.5 becomes "2.5".
                var inputValue = double.IsNaN(value) ? string.Empty : value.ToString(CultureInfo.InvariantCulture);
                // The current and new values are compared in their formatted text form. Equal text
                // sends no update to the engine.
                if ((string.IsNullOrEmpty(this.numericInputElement.Value) ? string.Empty : this.Value.ToString(CultureInfo.InvariantCulture)).Equals(inputValue))
                {
                    return;
                }

                this.numericInputElement.UpdateValue(inputValue);
            }
        }

        /// <summary>
        /// gets notification handle.
        /// </summary>
        /// <param name="message">message</param>
        private void NotificationHandle(string message)
        {
            // Setting the message to empty first gives the view a change even when the same
            // message arrives again, so a repeated error is shown again.
            this.NotificationMessage = string.Empty;
            this.NotificationMessage = message;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NotificationMessage)));
        }

        /// <summary>
        /// Property changed event to update view.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
