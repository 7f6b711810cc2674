using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Shared.Common.Infrastructure.Commons.ChangeListener;

/// <summary>
/// Notifications that occurred on one object, kept as a set so each id appears once.
/// </summary>
public class OccurredNotifications
{
    /// <summary>Raised on the axis id when the ramp-up user input container of the axis changed (RampUpChangeSetObserver).</summary>
    public const int UserInputRampUpChanged = 20020;

    /// <summary>Raised on the axis id when its signal, temperature or machine-encoder cable connection changed (CableChangeSetObserver); the axis brokers register for it.</summary>
    public const int AxisCableConnection = 50001;

    /// <summary>Raised on the axis id when a cable connection that can carry 24 V consumers changed (CableChangeSetObserver); the DQ endpoint and auxiliary-current listeners register for it.</summary>
    public const int CableConsumerConnection = 50010;

    /// <summary>Raised on the axis id when its cable connections validation state (CableConnections_VS) changed in storage.</summary>
    public const int StorageCableConnection = 50020;

    public string ObjectId { get; }

    [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
    private HashSet<Notification> Notifications { get; }

    public OccurredNotifications(string objectId, HashSet<int> notifications)
    {
        ObjectId = objectId;
        // Must be created before AddNotification, which unions into it.
        Notifications = [];
        AddNotification(notifications);
    }

    public OccurredNotifications(string objectId, HashSet<Notification> notifications)
    {
        ObjectId = objectId;
        // Copies the set so later changes by the caller do not leak in.
        Notifications = [.. notifications];
    }

    public void AddNotification(int notification)
    {
        AddNotification([new Notification(notification)]);
    }

    public void AddNotification(Notification notification)
    {
        AddNotification([notification]);
    }

    public void AddNotification(HashSet<int> notification)
    {
        var notifications = new HashSet<Notification>();

        foreach (var id in notification)
        {
            notifications.Add(new Notification(id));
        }

        // An id already present keeps its existing instance and its additional info, because
        // UnionWith does not replace equal elements.
        Notifications.UnionWith(notifications);
    }

    public void AddNotification(HashSet<Notification> notifications)
    {
        Notifications.UnionWith(notifications);
    }

    public IReadOnlySet<int> GetNotificationIds()
    {
        // Returns a fresh copy, so callers cannot change the stored ids through it.
        return Notifications.Select(x => x.NotificationId).ToHashSet();
    }

    public IReadOnlySet<Notification> GetNotifications()
    {
        // Returns the live set; a cast back to HashSet would allow callers to change it.
        return Notifications;
    }
}
