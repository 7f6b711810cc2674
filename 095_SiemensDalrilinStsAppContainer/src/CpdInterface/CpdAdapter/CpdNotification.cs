using Sts.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    /// <summary>
    /// Adapter for notification element.
    /// </summary>
    public class CpdNotification : INotifyPropertyChanged, ICpdNotification
    {
        /// <summary>
        /// Notification element.
        /// </summary>
        private readonly NotificationElement notificationElement;

        /// <summary>
        /// Notification information header element.
        /// </summary>
        private readonly InputElement<string> infoHeader;

        /// <summary>
        /// Notification warning header element.
        /// </summary>
        private readonly InputElement<string> warningHeader;

        /// <summary>
        /// Notification error header element.
        /// </summary>
        private readonly InputElement<string> errorHeader;

         /// <summary>
        /// Prevents a default instance of the <see cref="CpdNotification" /> class from being created.
        /// </summary>
        private CpdNotification()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CpdNotification"/> class.
        /// </summary>
        /// <param name="elements">Elements to bind to a Notification</param>
        public CpdNotification(IEnumerable<InputElementBase> elements)
        {
            // The sequence is copied to a list once, so the four lookups below do not enumerate it
            // again.
            var list = elements.ToList();
            // Elements are found by these fixed Ids. The as cast gives null when an Id is absent
            // or the element has another type. A missing NotificationElement makes the
            // subscription below throw.
            this.notificationElement = list.Find(element => element.Id == "NotificationElement") as NotificationElement;
            this.infoHeader = list.Find(element => element.Id == "Notification.InfoHeader") as InputElement<string>;
            this.warningHeader = list.Find(element => element.Id == "Notification.WarningHeader") as InputElement<string>;
            this.errorHeader = list.Find(element => element.Id == "Notification.ErrorHeader") as InputElement<string>;
            this.notificationElement.PropertyChanged += this.NotificationElement_PropertyChanged;
        }

        /// <summary>
        /// Called when notification element is changed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">notification element.</param>
        private void NotificationElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change of the notification element is reported as a change of Value only,
            // whatever the engine's property name.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }

        /// <summary>
        /// Notification property.
        /// </summary>
        public NotificationValue Value => this.notificationElement.Value;

        /// <summary>
        /// Notification title depending on the notification type.
        /// </summary>
        public string Title => this.Value.Type switch
        {
            "Information" => this.infoHeader.DisplayText,
            "Warning" => this.warningHeader.DisplayText,
            "Error" => this.errorHeader.DisplayText,
            _ => this.infoHeader.DisplayText,
        };

        /// <summary>
        /// Notification property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
