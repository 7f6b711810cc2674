// Missing from the first commit: the error of the cloud notification (SignalR) connection (CloudNotificationService, ServerTiaFileService).
using System;

namespace Cyravex.SelectionTool.Platform.CloudNotification
{
    public class CloudNotificationServiceException : Exception
    {
        public CloudNotificationServiceException()
        {
        }

        public CloudNotificationServiceException(string message) : base(message)
        {
        }

        public CloudNotificationServiceException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
