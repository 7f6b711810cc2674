using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService
{
    /// <summary>
    /// Helper to manage Notification events
    /// </summary>
    public class NotificationTopic
    {
        /// <summary>
        /// Represents a Notification Topic
        /// </summary>
        /// <param name="notificationId">unique ID of notification</param>
        /// <param name="fieldId">input id on which notification was triggered</param>
        public NotificationTopic(string notificationId, string fieldId)
        {
            NotificationId = notificationId;
            FieldId = fieldId;
        }

        /// <summary>
        /// Gets the notification identifier.
        /// </summary>
        /// <value>
        /// The notification identifier.
        /// </value>
        public string NotificationId { get; }
        /// <summary>
        /// Gets the field identifier.
        /// </summary>
        /// <value>
        /// The field identifier.
        /// </value>
        public string FieldId { get;  }

    }

    /// <summary>
    /// Notification Service class which handle Notifications during Engine calculations
    /// </summary>
    /// <seealso cref="Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService.INotificationService" />
    public class NotificationService : INotificationService
    {
        /// <summary>
        /// Handlers are kept in subscription order. The same topic and action may be added more
        /// than once, and each copy is then invoked.
        /// </summary>
        private readonly List<Tuple<NotificationTopic, Action<string>>> handlers;

        private readonly INotificationControl notificationControl;
        private readonly ICpdNotification cpdNotification;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationService"/> class.
        /// </summary>
        /// <param name="engineAdapter">The engine adapter.</param>
        /// <param name="notificationControl">The notification control.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public NotificationService(IEngineAdapter engineAdapter, INotificationControl notificationControl)
        {
            // Only the engine adapter is checked; a null notification control fails only when a
            // notification with no matching handler arrives.
            if (engineAdapter == null) throw new ArgumentNullException(string.Empty);

            handlers = new List<Tuple<NotificationTopic, Action<string>>>();
            cpdNotification = new CpdNotification(engineAdapter.Elements);
            this.notificationControl = notificationControl;

            // Every change of the engine notification value goes through the routing below for as
            // long as this service lives.
            cpdNotification.PropertyChanged += CpdNotification_PropertyChanged;

        }

        /// <summary>
        /// Passes the current notification text to every subscribed handler whose topic matches it.
        /// If no handler matches, the notification is handed to the notification control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CpdNotification_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The matches are materialised first, so a handler that subscribes or unsubscribes
            // during dispatch does not change the list being invoked.
            var args = handlers.Where(x => MatchNotification(x.Item1, cpdNotification.Value)).ToList();

            // Subscribers receive only the notification text, and when at least one matches, the
            // notification control is not called at all.
            if (args.Any())
                args.ToList().ForEach(h => h.Item2.Invoke(cpdNotification.Value.Text));
            else
                notificationControl.CreateNotification(cpdNotification.Value);
        }

        /// <summary>
        /// Checks whether a topic matches a notification
        /// </summary>
        /// <param name="topic">topic of a subscribed handler</param>
        /// <param name="value">notification value of the engine element</param>
        /// <returns></returns>
        private bool MatchNotification(NotificationTopic topic, NotificationValue value)
        {
            var notificationIdMatch = topic.NotificationId == value.NotificationId;
            // A topic with a null FieldId never matches, and neither does a notification with a
            // null or empty FieldId; such notifications always go to the notification control.
            var fidFieldMatch = topic.FieldId != null && value.FieldId != null && value.FieldId != "" &&
                                topic.FieldId == value.FieldId;

            return notificationIdMatch && fidFieldMatch;
        }

        /// <inheritdoc />
        public void Subscribe(NotificationTopic notificationTopic, Action<string> action)
        {
            handlers.Add(new Tuple<NotificationTopic, Action<string>>(notificationTopic,
                action));
        }

        /// <inheritdoc />
        public void Unsubscribe(NotificationTopic notificationTopic, Action<string> action)
        {
            // Topics are compared by reference, so the caller must pass the same NotificationTopic
            // instance that it subscribed with.
            handlers.RemoveAll(h => h.Item1 == notificationTopic && h.Item2 == action);
        }
    }
}
