/*
 * Routes change events from a graph change tracker and a persistent storage to registered
 * notifiable objects. Each incoming change set is handed to every registered change-set observer,
 * which turns it into occurred notifications keyed by object id. Their union is filtered per
 * notifiable against the object ids, or the "*" wildcard, and notification ids it asked for, then
 * merged by object id and delivered. SetTstServices must run before changes can arrive, since it
 * subscribes this instance to both sources and supplies the logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Common.PlugIn.Types.Observer;

public class SizerObserver(IObserverUsageChecks observerUsageChecks) : IChangeTrackingListener, IPersistentStorageChangeListener, ISizerObserver
{
    /// <summary>
    /// Object id that matches every object; only RegisterAll stores it, after the usage check
    /// allows it.
    /// </summary>
    private const string WildCardForRegistrations = "*";
    
    private IObserverUsageChecks ObserverUsageChecks { get; } = observerUsageChecks;
    /// <summary>
    /// Register keeps at most one request entry per object id for each notifiable, and the
    /// UnRegister methods drop a key as soon as its set becomes empty.
    /// </summary>
    private Dictionary<IChangeNotifiable, HashSet<RequestedNotifications>> ChangeNotifiable { get; } = new();
    private HashSet<IChangeSetObserver> ChangeSetObservers { get; } = [];
    private IChangeTracker? GraphChangeTracker { get; set; }
    private IPersistentStorage? PersistentStorage { get; set; }
    private ISizerLogger? Logger { get; set; }

    /// <summary>
    /// Unsubscribes from whichever sources SetTstServices attached; the null checks cover an
    /// instance whose services were never set.
    /// </summary>
    ~SizerObserver()
    {
        GraphChangeTracker?.UnregisterListener(this);
        PersistentStorage?.UnregisterChangeListener(this);
    }

    private void Notify(IReadOnlySet<OccurredNotifications> occurredChanges)
    {
        if (!ChangeNotifiable.Any())
        {
            return;
        }
        // Works on a snapshot so a notifiable that registers or unregisters from inside its Notify
        // callback does not change the dictionary being enumerated.
        var notifyableElements = ChangeNotifiable.ToList();
        foreach (var notifyableElement in notifyableElements)
        {
            // A failure for one notifiable is logged and the loop moves on to the rest; with no
            // logger set, the exception is swallowed.
            try
            {
                // An occurred entry is kept when any request of this notifiable has its object id
                // or the wildcard and shares at least one notification id. The entry passes whole:
                // a request ("*", {3}) matching ("A", {3, 5}) also delivers 5.
                var notifications = GroupNotificationsByObjectId(occurredChanges
                                                                 .Select(occurredChange => occurredChange)
                                                                 .Where(occurredChange => notifyableElement
                                                                            .Value.Any(requestedNotifications =>
                                                                            (requestedNotifications.ObjectId == WildCardForRegistrations
                                                                             || requestedNotifications.ObjectId ==
                                                                             occurredChange.ObjectId)
                                                                            && requestedNotifications
                                                                                .GetNotifications()
                                                                                .Overlaps(occurredChange
                                                                                    .GetNotifications().Select(
                                                                                        notification =>
                                                                                            notification.NotificationId))))
                                                                 .ToHashSet());
                // Notifiables with no matching change are not called.
                switch (notifications.Any())
                {
                    case true:
                        notifyableElement.Key.Notify(notifications);
                        break;
                    case false:
                        break;
                }
            }
            catch (Exception e)
            {
                Logger?.Fatal(e, $"Error during notify");
            }
        }
    }

    /// <summary>
    /// Folds entries that share an ObjectId, such as ones produced by different change-set
    /// observers, into one entry holding the union of their notifications: ("A", {n1}) and ("A",
    /// {n2}) become ("A", {n1, n2}).
    /// </summary>
    internal static HashSet<OccurredNotifications> GroupNotificationsByObjectId(
        IReadOnlySet<OccurredNotifications> notifications)
    {
        return notifications.GroupBy(o => o.ObjectId).Select(g =>
        {
            var allNotifications = g.SelectMany(o => o.GetNotifications()).ToHashSet();
            return new OccurredNotifications(g.Key, allNotifications);
        }).ToHashSet();
    }

    public void SetTstServices(IChangeTracker graphChangeTracker, IPersistentStorage persistentStorage, ISizerLogger sizerLogger)
    {
        GraphChangeTracker = graphChangeTracker;
        PersistentStorage = persistentStorage;
        
        // Subscribes to both sources before the logger is set, so a change raised during
        // registration is handled without logging.
        GraphChangeTracker.RegisterListener(this);
        PersistentStorage.RegisterChangeListener(this);
        Logger = sizerLogger;
    }

    public void RegisterChangeSetObserver(IChangeSetObserver changeSetObserver)
    {
        // Adding the same observer twice has no effect.
        if (!ChangeSetObservers.Contains(changeSetObserver))
        {
            ChangeSetObservers.Add(changeSetObserver);
        }
    }

    public void OnChange(GraphChangeSet? changes)
    {
        if (changes == null)
        {
            return;
        }
        // Undo change sets are dropped before any change-set observer is consulted.
        if (changes.ChangeReason == GraphChangeReason.Undo)
        {
            return;
        }

        HashSet<OccurredNotifications> occurredNotifications = [];
        foreach (var changeSetObserver in ChangeSetObservers)
        {
            // Results from all change-set observers are combined into one set before notifying.
            occurredNotifications.UnionWith(changeSetObserver.CheckGraphChanges(changes));
        }
        if (occurredNotifications.Any())
        {
            Notify(occurredNotifications);
        }
    }

    public void OnChanges(IEnumerable<PersistentStorageChange> changes)
    {
        // A null sequence counts as empty, and it is read once into an array so every observer
        // sees the same changes.
        var persistentStorageChanges = (changes ?? Array.Empty<PersistentStorageChange>()).ToArray();
        if (!persistentStorageChanges.Any())
        {
            return;
        }
        HashSet<OccurredNotifications> occurredNotifications = [];
        foreach (var changeSetObserver in ChangeSetObservers)
        {
            occurredNotifications.UnionWith(changeSetObserver.CheckStorageChanges(persistentStorageChanges));
        }
        if (occurredNotifications.Any())
        {
            Notify(occurredNotifications);
        }
    }

    public void Register(IChangeNotifiable changeNotifiable, string objectId, HashSet<int> notifications)
    {
        if (!ChangeNotifiable.ContainsKey(changeNotifiable))
        {
            ChangeNotifiable.Add(changeNotifiable, new()
            {
                new RequestedNotifications(objectId, notifications)
            } );
        }
        else
        {
            // An existing entry for this object id is extended instead of adding a second one.
            var requestedNotifications = ChangeNotifiable[changeNotifiable].FirstOrDefault(notification => notification.ObjectId == objectId);
            if (requestedNotifications != null)
            {
                requestedNotifications.AddNotification(notifications);
            }
            else
            {
                ChangeNotifiable[changeNotifiable].Add(new RequestedNotifications(objectId, notifications));
            }
        }
    }

    public void RegisterAll(IChangeNotifiable changeNotifiable, HashSet<int> notifications)
    {
        // Throws ArgumentException when the usage check rejects this notifiable, before anything
        // is stored.
        if (!ObserverUsageChecks.IsAllowedForRegisterAll(changeNotifiable))
       {
           throw new ArgumentException("It's not allowed to use this method for this kind of IChangeNotifiable!!");
       }

       // Stored as an ordinary request whose object id is the wildcard.
       Register(changeNotifiable, WildCardForRegistrations, notifications);
    }

    public void UnRegister(IChangeNotifiable changeNotifiable, string objectId)
    {
        if (ChangeNotifiable.ContainsKey(changeNotifiable))
        {
            // Removes the whole entry for this object id, whatever notification ids it holds.
            var requestedNotifications = ChangeNotifiable[changeNotifiable].FirstOrDefault(el=> string.Equals(el.ObjectId, objectId));
            if (requestedNotifications != null)
            {
                ChangeNotifiable[changeNotifiable].Remove(requestedNotifications);
            }
            // Drops the notifiable once it has no request left, so Notify stops visiting it.
            if (!ChangeNotifiable[changeNotifiable].Any())
            {
                ChangeNotifiable.Remove(changeNotifiable);
            }
        }
    }

    public void UnRegister(IChangeNotifiable changeNotifiable, string objectId, HashSet<int> notifications)
    {
        if (ChangeNotifiable.ContainsKey(changeNotifiable))
        {
            var entryToRemove = ChangeNotifiable[changeNotifiable].FirstOrDefault(el=> string.Equals(el.ObjectId, objectId));
            if (entryToRemove == null)
            {
                return;
            }
            // Removes only the given ids; the entry is deleted once it holds none.
            entryToRemove.RemoveNotifications(notifications);
            if (!entryToRemove.HasAnyNotification())
            {
                ChangeNotifiable[changeNotifiable].Remove(entryToRemove);
            }
            if (!ChangeNotifiable[changeNotifiable].Any())
            {
                ChangeNotifiable.Remove(changeNotifiable);
            }
        }
    }
    public void UnRegisterAll(IChangeNotifiable changeNotifiable)
    {
        // A null argument throws, while an unregistered notifiable is a no-op.
        ArgumentNullException.ThrowIfNull(changeNotifiable);
        if (!ChangeNotifiable.ContainsKey(changeNotifiable))
        {
            return;
        }
        ChangeNotifiable.Remove(changeNotifiable);
    }
}
