using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Shared.Common.Infrastructure.Commons.ChangeListener;

/// <summary>
/// Chainable helpers that run a callback when a notification id is in the set and return the same
/// set.
/// </summary>
public static class InvokeWhenExtensions
{
    /// <summary>
    /// That method checks whether a notification exists within a set and provides the opportunity to call a delegate function with the
    /// <see cref="ObjectExistenceInfo"/>  object of the notification.
    /// </summary>
    /// <param name="notifications">List of notifications</param>
    /// <param name="notificationId">searched for noitifcation id</param>
    /// <param name="action">callback function</param>
    /// <exception cref="ArgumentNullException"></exception>
    public static IReadOnlySet<Notification> InvokeWhen(this IReadOnlySet<Notification> notifications, int notificationId, Action<ObjectExistenceInfo> action)
    {
        ArgumentNullException.ThrowIfNull(notifications);
        
        // Ids are unique in the set because equality is by id, so at most one match exists.
        var foundNotification = notifications.FirstOrDefault(x => x.NotificationId == notificationId);
        // The callback is skipped when the id is absent or carries no additional info.
        if (foundNotification is { AdditionalInfo: not null })
        {
            action(foundNotification.AdditionalInfo);
        }

        return notifications;
    }

    /// <summary>
    /// That method checks whether a notification exists within a set and provides the opportunity to call a delegate function.
    /// </summary>
    /// <param name="notifications">List of notifications</param>
    /// <param name="notificationId">searched for noitifcation id</param>
    /// <param name="action">callback function</param>
    /// <exception cref="ArgumentNullException"></exception>
    public static IReadOnlySet<Notification> InvokeWhen(this IReadOnlySet<Notification> notifications, int notificationId, Action action)
    {
        ArgumentNullException.ThrowIfNull(notifications);

        // The id alone decides; additional info is not needed for this overload.
        if (notifications.FirstOrDefault(x => x.NotificationId == notificationId) != null)
        {
            action();
        }

        return notifications;
    }
}
