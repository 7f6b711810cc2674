/*
 * Answers questions over a set of OccurredNotifications containers: whether any or all of some
 * notification ids occurred in any container, whether an id outside a given list occurred, and
 * which object-existence entries or object ids belong to one id. The any and all checks call
 * HasNotification once per requested id and stop at the first id that decides the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Shared.Common.Infrastructure.Commons.ChangeListener;

public static class Extensions
{
    public static bool ContainsAnyNotifications(this IReadOnlySet<OccurredNotifications> containers,
                                                IReadOnlyCollection<int> notifications)
    {
        // A null or empty id list is treated as a caller error and throws instead of returning
        // false.
        if (notifications == null || notifications.Count == 0)
        {
            throw new ArgumentException($"{nameof(notifications)} must not be null or empty");
        }
        
        foreach (var notification in notifications)
        {
            if (HasNotification(containers, notification))
            {
                return true;
            }
        }

        return false;
    }

    public static bool ContainsAnyNotifications(this IReadOnlySet<OccurredNotifications> containers, params int[] notifications)
    {
        // The cast sends the params array to the collection overload, so a call with no ids also
        // throws.
        return containers.ContainsAnyNotifications((IReadOnlyCollection<int>)notifications);
    }

    public static bool ContainsAllNotifications(this IReadOnlySet<OccurredNotifications> containers, params int[] notifications)
    {
        if (notifications == null || notifications.Length == 0)
        {
            throw new ArgumentException($"{nameof(notifications)} must not be null or empty");
        }

        foreach (var notification in notifications)
        {
            if (!HasNotification(containers, notification))
            {
                return false;
            }
        }

        return true;
    }
        

    /// <summary>
    /// Each call rebuilds every container's id set, so the cost grows with the number of containers
    /// times the number of ids.
    /// </summary>
    private static bool HasNotification(IReadOnlySet<OccurredNotifications> containers, int notification)
    {
        return containers.Any(x => x.GetNotificationIds().Contains(notification));
    }

    public static bool HasNotificationExcept(this IReadOnlySet<OccurredNotifications> containers, params int[] notifications)
    {
        // Example: container ids {1, 2} with arguments [1] leave 2, so the result is true; with no
        // arguments the result is true whenever any id occurred.
        return containers.SelectMany(x => x.GetNotificationIds()).Except(notifications).Any();
    }

    public static List<ObjectExistenceEntry> CollectObjectExistenceEntries(this IReadOnlySet<OccurredNotifications> containers, int notification)
    {
        // Notifications without AdditionalInfo are skipped; entries from all containers are merged
        // into one list, and duplicates are kept.
        return containers.SelectMany(x => x.GetNotifications())
                         .Where(x => x.NotificationId == notification)
                         .Where(x => x.AdditionalInfo != null)
                         .SelectMany(x => x.AdditionalInfo.ObjectExistenceChanges).ToList();
    }

    public static IEnumerable<string> CollectObjectIds(this IEnumerable<OccurredNotifications> containers, int notification)
    {
        return containers.Where(x => x.GetNotificationIds().Contains(notification))
                         .Select(x => x.ObjectId);
    }
}
