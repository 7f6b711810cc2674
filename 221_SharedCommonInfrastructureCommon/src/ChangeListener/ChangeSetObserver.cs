/*
 * Merges notification ids, and optionally per-object existence entries, into a caller-owned set of
 * OccurredNotifications keyed by object id, so derived observers can gather the changes they
 * detect. The single-value overloads wrap their arguments in one-element sets and forward to one
 * of two core overloads. One core overload attaches plain notification ids to each object; the
 * other also attaches ObjectExistenceEntry sets to each Notification. Both find existing entries
 * by comparing ObjectId in a linear scan rather than by set equality, so an object gets a new
 * entry only when none with its id is present, and the passed set is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Shared.Common.Infrastructure.Commons.ChangeListener
    {
    public abstract class ChangeSetObserver
        {
        protected static void AddNotifications(HashSet<OccurredNotifications> valueChangeNotifications, HashSet<string> objectIds, int notification)
            {
            AddNotifications(valueChangeNotifications, objectIds, new HashSet<int> {notification});
            }

        protected static void AddNotifications(HashSet<OccurredNotifications> valueChangeNotifications, string objectId, int notification)
            {
            AddNotifications(valueChangeNotifications, new HashSet<string> {objectId}, new HashSet<int> {notification});
            }

        protected static void AddNotifications(HashSet<OccurredNotifications> valueChangeNotifications, HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> objectIds, int notificationId)
            {
            AddNotifications(valueChangeNotifications, objectIds, new HashSet<int> {notificationId});
            }

        /// <summary>
        /// For each object id, either the first entry with that ObjectId is extended through
        /// AddNotification, or a new OccurredNotifications holding notificationIds is added. An
        /// empty objectIds leaves the set untouched.
        /// </summary>
        protected static void AddNotifications(HashSet<OccurredNotifications> valueChangeNotifications, HashSet<string> objectIds, HashSet<int> notificationIds)
            {
            if (!objectIds.Any()) return;

            foreach (string objectId in objectIds)
                {
                if (valueChangeNotifications.Any(x => x.ObjectId == objectId))
                    {
                    valueChangeNotifications.First(x => x.ObjectId == objectId).AddNotification(notificationIds);
                    }
                else
                    {
                    valueChangeNotifications.Add(new OccurredNotifications(objectId, notificationIds));
                    }
                }
            }

        /// <summary>
        /// Item1 of each tuple is the object id and Item2 its existence entries. For a known
        /// object, each notification id either merges Item2 into the Notification with that id or
        /// adds a new Notification. For an unknown object, one Notification per id is built, each
        /// with its own ObjectExistenceInfo over Item2.
        /// </summary>
        protected static void AddNotifications(HashSet<OccurredNotifications> valueChangeNotifications, HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> objectIds, HashSet<int> notificationIds)
            {
            if (!objectIds.Any()) return;

            foreach (var objectId in objectIds)
                {
                if (valueChangeNotifications.Any(x => x.ObjectId == objectId.Item1))
                    {
                    foreach (var notificationId in notificationIds)
                        {
                        var changeNotificationsItem = valueChangeNotifications.First(x => x.ObjectId == objectId.Item1);
                        // For example, if an object already holds notification 5 and the call
                        // passes ids {5, 7}, notification 5 gains the entries and 7 is added as a
                        // new Notification.
                        var notification = changeNotificationsItem.GetNotifications().FirstOrDefault(notification => notification.NotificationId == notificationId);

                        if (notification != null)
                            {
                            notification.AddObjectExistenceEntries(objectId.Item2);
                            }
                        else
                            {
                            changeNotificationsItem.AddNotification(new Notification(notificationId, new ObjectExistenceInfo(objectId.Item2)));
                            }
                        }
                    }
                else
                    {
                    var hashSet = new HashSet<Notification>();
                    foreach (var notificationId in notificationIds)
                        {
                        hashSet.Add(new Notification(notificationId, new ObjectExistenceInfo(objectId.Item2)));
                        }

                    valueChangeNotifications.Add(new OccurredNotifications(objectId.Item1, hashSet));
                    }
                }
            }
        }
    }
