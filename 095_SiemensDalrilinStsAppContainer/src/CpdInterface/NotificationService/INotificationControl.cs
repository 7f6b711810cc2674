/*
 * Takes an Sts.Engine notification value and creates a notification from it.
 */
using Sts.Engine;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService
{
    public interface INotificationControl
    {
        public void CreateNotification(NotificationValue value);
    }
}
