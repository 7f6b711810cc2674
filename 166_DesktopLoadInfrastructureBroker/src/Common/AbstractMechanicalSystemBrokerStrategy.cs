/*
 * Base class for broker strategies that follow a load's mechanical system and motion profile.
 * HandleLoadNotifications looks in a notification container for the two IDs in LoadNotifications
 * and turns each object-existence entry into a call to one of the abstract register or unregister
 * hooks. It then raises InputChanged so that listeners re-read their inputs. Subclasses supply the
 * four hooks and share the LoadAdapter passed in at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.Common
{
    public abstract class AbstractMechanicalSystemBrokerStrategy
    {
        protected readonly ILoadAdapter LoadAdapter;
        public event EventHandler InputChanged;

        /// <summary>
        /// IDs that HandleLoadNotifications looks for; the other two sets are protected, so
        /// subclasses can read them.
        /// </summary>
        protected readonly HashSet<int> LoadNotifications = new HashSet<int>() {
            60002,
            60003
        };

        protected readonly HashSet<int> MechanicalSystemNotifications = new HashSet<int>() {
            60309
        };

        protected readonly HashSet<int> MotionProfileNotifications = new HashSet<int>()
        {
            60409
        };

        protected AbstractMechanicalSystemBrokerStrategy(ILoadAdapter loadAdapter)
        {
            LoadAdapter = loadAdapter;
        }

        /// <summary>
        /// A null container is ignored. Only the first notification with each ID is used: ID 60002
        /// drives the mechanical-system hooks and 60003 drives the motion-profile hooks. A
        /// notification with no AdditionalInfo is skipped.
        /// </summary>
        protected void HandleLoadNotifications(OccurredNotifications notificationsContainer)
        {
            if (notificationsContainer == null)
            {
                return;
            }
            var loadCreated = notificationsContainer.GetNotifications().FirstOrDefault(notification => notification.NotificationId == 60002);
            var loadRemoved = notificationsContainer.GetNotifications().FirstOrDefault(notification => notification.NotificationId == 60003);
            if (loadCreated?.AdditionalInfo != null)
            {
                OnMechanicalSystemCreatedOrRemoved(loadCreated.AdditionalInfo.ObjectExistenceChanges);
            }
            if (loadRemoved?.AdditionalInfo != null)
            {
                OnMotionProfileCreatedOrRemoved(loadRemoved.AdditionalInfo.ObjectExistenceChanges);
            }
        }

        /// <summary>
        /// Null entries are skipped. A Deleted entry calls UnRegisterMechanicalSystemAdapter, and a
        /// Created entry registers the load group's current mechanical system, which is null when
        /// the adapter has no load group. The set itself must not be null. InputChanged fires once
        /// after the loop, even for an empty set. If the set holds both a Deleted and a Created
        /// entry, the hooks run in the set's enumeration order.
        /// </summary>
        private void OnMechanicalSystemCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            foreach (var entry in entries)
            {
                if (entry == null)
                {
                    continue;
                }
                if (entry.ChangeType == ObjectChangeType.Deleted)
                {
                    UnRegisterMechanicalSystemAdapter();
                }
                if (entry.ChangeType == ObjectChangeType.Created)
                {
                    RegisterMechanicalSystemAdapter(LoadAdapter.GetLoadGroup()?.GetMechanicalSystem());
                }
            }
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Works like the mechanical-system handler above, but calls the motion-profile hooks with
        /// the load group's current motion profile.
        /// </summary>
        private void OnMotionProfileCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            foreach (var entry in entries)
            {
                if (entry == null)
                {
                    continue;
                }
                if (entry.ChangeType == ObjectChangeType.Deleted)
                {
                    UnRegisterMotionProfileAdapter();
                }
                if (entry.ChangeType == ObjectChangeType.Created)
                {
                    RegisterMotionProfileAdapter(LoadAdapter.GetLoadGroup()?.GetMotionProfile());
                }
            }
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        protected abstract void RegisterMechanicalSystemAdapter(IMechanicalSystem mechanicalSystem);
        protected abstract void UnRegisterMechanicalSystemAdapter();
        protected abstract void RegisterMotionProfileAdapter(IMotionProfile motionProfile);
        protected abstract void UnRegisterMotionProfileAdapter();

        /// <summary>
        /// Lets subclasses raise InputChanged from their own event handlers without access to the
        /// event's backing delegate.
        /// </summary>
        protected void InvokeInputChanged()
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
