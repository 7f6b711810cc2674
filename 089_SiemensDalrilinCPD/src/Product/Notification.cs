// Missing class of this part, written from its caller (CpdDesktopPlugin hands it to CpdService as the soft-starter simulation's notification control): shows the engine's notifications to the user.
using System.Windows;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Sts.Engine;

namespace Siemens.Dalrilin.CPD.Product
{
    /// <summary>
    /// Shows each notification of the soft-starter simulation in a message box whose icon follows its type
    /// ("Information", "Warning" or "Error").
    /// </summary>
    public class Notification : INotificationControl
    {
        public void CreateNotification(NotificationValue value)
        {
            if (value == null || string.IsNullOrEmpty(value.Text))
            {
                return;
            }

            var image = value.Type switch
            {
                "Error" => MessageBoxImage.Error,
                "Warning" => MessageBoxImage.Warning,
                _ => MessageBoxImage.Information,
            };
            MessageBox.Show(value.Text, value.Type ?? string.Empty, MessageBoxButton.OK, image);
        }
    }
}
