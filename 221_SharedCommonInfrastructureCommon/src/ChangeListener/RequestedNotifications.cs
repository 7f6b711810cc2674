/*
 * Holds the notification ids requested for one object id. The constructor copies the given set, so
 * the caller's set can change freely afterwards. GetNotifications returns the live internal set
 * behind a read-only type. RemoveNotifications drops each id found in its argument, and
 * HasAnyNotification returns false once all ids are gone.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.Infrastructure.Commons.ChangeListener;

public class RequestedNotifications
{
    public string ObjectId { get; }

    private HashSet<int> Notifications { get; }

    public RequestedNotifications(string objectId, HashSet<int> notifications)
    {
        ObjectId = objectId;
        Notifications = [.. notifications];
    }

    public void AddNotification(int notification)
    {
        AddNotification([notification]);
    }

    public void AddNotification(HashSet<int> notification)
    {
        Notifications.UnionWith(notification);
    }

    public IReadOnlySet<int> GetNotifications()
    {
        return Notifications;
    }

    public void RemoveNotifications(HashSet<int> notifications)
    {
        Notifications.RemoveWhere(notifications.Contains);
    }

    public bool HasAnyNotification()
    {
        return Notifications.Any();
    }
}
