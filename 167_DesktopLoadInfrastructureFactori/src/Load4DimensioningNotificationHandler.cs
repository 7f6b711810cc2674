/*
 * Keeps a notifiable subscribed, through a shared change observer, to changes of one axis and of
 * the load cycle, mechanical system and motion profile currently in its load group. Register
 * subscribes the axis and the three children, and UnRegister removes them. Each subscribed child
 * is held in a field so it can later be unsubscribed by its own id. Each Register*Adapter method
 * drops the previous child before subscribing the new one. When Notify sees 60001, 60002 or 60003
 * for the axis, the matching child is read again and re-subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class Load4DimensioningNotificationHandler : ILoad4DimensioningNotificationHandler
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IReadOnlyAxis _axis;
        private readonly IChangeNotifiable _notifiable;

        /// <summary>
        /// Subscribed against the axis id. Each id here also has a branch in
        /// HandleLoadNotifications, and those branches are what re-subscribe the children.
        /// </summary>
        private readonly HashSet<int> _loadNotifications =
            new()
            {
                60001,
                60002,
                60003
            };

        /// <summary>
        /// This set and the next are subscribed against the current load cycle's id, not the axis
        /// id.
        /// </summary>
        private readonly HashSet<int> _loadCharacteristicNotifications =
            new()
            {
                60204
            };

        private readonly HashSet<int> _loadCycleNotifications =
            new()
            {
                60209
            };

        /// <summary>
        /// This set and the radial force set are subscribed against the current mechanical system's
        /// id.
        /// </summary>
        private readonly HashSet<int> _mechanicalSystemNotifications =
            new()
            {
                60309
            };

        /// <summary>
        /// This set and the electrical braking ramp set are subscribed against the current motion
        /// profile's id.
        /// </summary>
        private readonly HashSet<int> _motionProfileNotifications =
            new()
            {
                60409
            };

        private readonly HashSet<int> _electricalBrakingRampNotifications =
            new()
            {
                60405
            };

        private readonly HashSet<int> _radialForceNotifications =
            new()
            {
                60305
            };

        public Load4DimensioningNotificationHandler(IChangeObserver changeObserver, IReadOnlyAxis axis, IChangeNotifiable notifiable)
        {
            _changeObserver = changeObserver;
            _axis = axis;
            _notifiable = notifiable;
        }

        /// <inheritdoc />
        public void Register()
        {
            // With no axis nothing is subscribed, including the children, since they are reached
            // only through the axis.
            if (_axis is null)
            {
                return;
            }

            _changeObserver.Register(_notifiable, _axis.Id, _loadNotifications);

            // The load group is looked up again for each child. A missing group or child leaves
            // that child unsubscribed.
            RegisterLoadCycleAdapter(_axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle());
            RegisterMechanicalSystemAdapter(_axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem());
            RegisterMotionProfileAdapter(_axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile());
        }

        /// <inheritdoc />
        public void UnRegister()
        {
            // The children are unsubscribed even when the axis is null. Their fields are null in
            // that case, so those calls do nothing.
            if (_axis is not null)
            {
                _changeObserver.UnRegister(_notifiable, _axis.Id, _loadNotifications);
            }

            UnRegisterLoadCycleAdapter();
            UnRegisterMechanicalSystemAdapter();
            UnRegisterMotionProfileAdapter();
        }

        private void OnLoadCycleCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            // An empty change set is rejected. The entries themselves are not inspected; the
            // current load cycle is simply read again from the axis.
            if (1 > entries.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(entries));
            }

            // If the group no longer has a load cycle, the old one is unsubscribed and the field
            // stays null.
            RegisterLoadCycleAdapter(_axis?.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle());
        }

        private void OnMechanicalSystemCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            if (1 > entries.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(entries));
            }

            RegisterMechanicalSystemAdapter(_axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem());
        }

        private void OnMotionProfileCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            if (1 > entries.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(entries));
            }

            RegisterMotionProfileAdapter(_axis?.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile());
        }

        /// <summary>
        /// The load cycle whose id is currently subscribed, or null. It is kept so the old id can
        /// still be unsubscribed after the group holds a new cycle.
        /// </summary>
        private IReadOnlyLoadCycle _loadCycle;

        private void RegisterLoadCycleAdapter(IReadOnlyLoadCycle loadCycle)
        {
            // Unsubscribing first keeps at most one load cycle subscribed at a time. Registering a
            // new cycle releases the old id, and passing null only releases it.
            UnRegisterLoadCycleAdapter();

            if (loadCycle is not null)
            {
                _loadCycle = loadCycle;
                _changeObserver.Register(_notifiable, _loadCycle.Id, _loadCharacteristicNotifications);
                _changeObserver.Register(_notifiable, _loadCycle.Id, _loadCycleNotifications);
            }
        }

        private void UnRegisterLoadCycleAdapter()
        {
            if (_loadCycle is not null)
            {
                // Only the notifiable and the id are passed, not the two sets that were registered
                // for this id.
                _changeObserver.UnRegister(_notifiable, _loadCycle.Id);
                _loadCycle = null;
            }
        }

        /// <summary>
        /// The mechanical system currently subscribed, or null; it plays the same role as
        /// _loadCycle.
        /// </summary>
        private IReadOnlyMechanicalSystem _mechanicalSystem;

        private void RegisterMechanicalSystemAdapter(IReadOnlyMechanicalSystem mechanicalSystem)
        {
            UnRegisterMechanicalSystemAdapter();

            if (mechanicalSystem is not null)
            {
                _mechanicalSystem = mechanicalSystem;
                _changeObserver.Register(_notifiable, _mechanicalSystem.Id, _mechanicalSystemNotifications);
                _changeObserver.Register(_notifiable, _mechanicalSystem.Id, _radialForceNotifications);
            }
        }

        private void UnRegisterMechanicalSystemAdapter()
        {
            if (_mechanicalSystem is not null)
            {
                _changeObserver.UnRegister(_notifiable, _mechanicalSystem.Id);
                _mechanicalSystem = null;
            }
        }

        /// <summary>
        /// The motion profile currently subscribed, or null; it plays the same role as _loadCycle.
        /// </summary>
        private IReadOnlyMotionProfile _motionProfileAdapter;

        private void RegisterMotionProfileAdapter(IReadOnlyMotionProfile motionProfile)
        {
            UnRegisterMotionProfileAdapter();

            if (motionProfile is not null)
            {
                _motionProfileAdapter = motionProfile;
                _changeObserver.Register(_notifiable, _motionProfileAdapter.Id, _motionProfileNotifications);
                _changeObserver.Register(_notifiable, _motionProfileAdapter.Id, _electricalBrakingRampNotifications);
            }
        }

        private void UnRegisterMotionProfileAdapter()
        {
            if (_motionProfileAdapter is not null)
            {
                _changeObserver.UnRegister(_notifiable, _motionProfileAdapter.Id);
                _motionProfileAdapter = null;
            }
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the first container whose ObjectId equals the axis id is examined, and
            // containers for the children's ids are ignored here. With no match, null is passed
            // and HandleLoadNotifications returns at once.
            HandleLoadNotifications(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _axis?.Id));
        }

        private void HandleLoadNotifications(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications is null)
            {
                return;
            }

            // Each of the three ids is looked up separately, so one batch can re-subscribe several
            // children. They are handled in the fixed order load cycle, mechanical system, motion
            // profile.
            Notification whenLoadCycleCreatedOrRemoved = occurredNotifications.GetNotifications()
                                                                              .FirstOrDefault(notification => notification.NotificationId == 60001);

            Notification whenMechanicalSystemCreatedOrRemoved = occurredNotifications.GetNotifications()
                                                                                     .FirstOrDefault(notification => notification.NotificationId == 60002);

            Notification whenMotionProfileCreatedOrRemoved = occurredNotifications.GetNotifications()
                                                                                  .FirstOrDefault(notification => notification.NotificationId == 60003);

            // A notification without AdditionalInfo is ignored, so its child is not re-subscribed.
            if (whenLoadCycleCreatedOrRemoved is not null && whenLoadCycleCreatedOrRemoved.AdditionalInfo is not null)
            {
                OnLoadCycleCreatedOrRemoved(whenLoadCycleCreatedOrRemoved.AdditionalInfo.ObjectExistenceChanges);
            }

            if (whenMechanicalSystemCreatedOrRemoved is not null && whenMechanicalSystemCreatedOrRemoved.AdditionalInfo is not null)
            {
                OnMechanicalSystemCreatedOrRemoved(whenMechanicalSystemCreatedOrRemoved.AdditionalInfo.ObjectExistenceChanges);
            }

            if (whenMotionProfileCreatedOrRemoved is not null && whenMotionProfileCreatedOrRemoved.AdditionalInfo is not null)
            {
                OnMotionProfileCreatedOrRemoved(whenMotionProfileCreatedOrRemoved.AdditionalInfo.ObjectExistenceChanges);
            }
        }
    }
}
