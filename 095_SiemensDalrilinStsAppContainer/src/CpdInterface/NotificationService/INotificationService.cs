/*
 * Topic-based subscription where callbacks receive a string. Unsubscribe takes the same topic and
 * delegate pair used to subscribe.
 */
using System;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService
{
    public interface INotificationService
    {
        public void Subscribe(NotificationTopic notificationTopic, Action<string> action);

        public void Unsubscribe(NotificationTopic notificationTopic, Action<string> action);
    }
}
