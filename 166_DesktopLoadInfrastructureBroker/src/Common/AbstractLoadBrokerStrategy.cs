/*
 * Tracks the load cycle, mechanical system and motion profile of one axis and raises InputChanged
 * when any of them changes, when their availability changes, or, for gantry and main-sub axes,
 * when the axis load distribution changes. RegisterForEvents subscribes this instance to
 * axis-level notifications and then to each sub-object that currently exists. Notify then receives
 * batches from the change observer and routes each container to a handler by ObjectId. When an
 * availability notification arrives, the sub-object is read again from the load group and its
 * subscription is swapped to the object the group now holds. UnregisterFromEvents drops all
 * subscriptions in one call.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using EventArgs = System.EventArgs;

namespace Desktop.Load.Infrastructure.Broker.Common;

public abstract class AbstractLoadBrokerStrategy : IChangeNotifiable
{
    /// <summary>
    /// Null when the strategy has no axis; RegisterForEvents then returns without subscribing to
    /// anything.
    /// </summary>
    protected readonly IAxis? Axis;
    /// <summary>
    /// The three adapter fields hold the sub-objects this instance subscribed to. They change only
    /// through the Register/UnRegister pairs below. A null field makes Notify skip that object.
    /// </summary>
    protected ILoadCycle? LoadCycle;
    protected IMechanicalSystem? MechanicalSystem;
    protected IMotionProfile? MotionProfile;
    private readonly IChangeObserver _changeObserver;

    /// <summary>
    /// Raised with EventArgs.Empty and no detail. One Notify batch can raise it several times, once
    /// per handler that finds a match.
    /// </summary>
    public event EventHandler? InputChanged;

    /// <summary>
    /// These ids are registered on the axis id, not on the sub-objects. Each notification carries
    /// ObjectExistenceChanges in its AdditionalInfo.
    /// </summary>
    private readonly HashSet<int> _loadNotifications =
    [
        NotificationIds.LOAD_GROUP_LOAD_CYCLE_AVAILABILITY_CHANGED,
        NotificationIds.LOAD_GROUP_MECHANICAL_SYSTEM_AVAILABILITY_CHANGED,
        NotificationIds.LOAD_GROUP_MOTION_PROFILE_AVAILABILITY_CHANGED
    ];

    private readonly HashSet<int> _loadCycleNotifications =
    [
        NotificationIds.LOAD_CYCLE_PARAMETER_CHANGED
    ];

    private readonly HashSet<int> _mechanicalSystemNotifications =
    [
        NotificationIds.MECHANICAL_SYSTEM_PARAMETER_CHANGED
    ];

    /// <summary>
    /// Virtual so a derived strategy can change the set. The same property is used both when
    /// registering the motion profile and when filtering its notifications, so the two stay in
    /// step.
    /// </summary>
    protected virtual HashSet<int> MotionProfileNotifications { get; } =
    [
        NotificationIds.MOTION_PROFILE_PARAMETER_CHANGED
    ];

    /// <summary>
    /// Registered on the axis id together with _loadNotifications, but Notify acts on them only for
    /// gantry or main-sub axes.
    /// </summary>
    private readonly HashSet<int> _loadDistributionNotifications =
    [
        NotificationIds.AXIS_LOAD_DISTRIBUTION_PARAMETER_CHANGED,
        NotificationIds.AXIS_LOAD_DISTRIBUTION_RESULT_OBJECT_CHANGED
    ];

    public AbstractLoadBrokerStrategy(IAxis? axis, IChangeObserver changeObserver)
    {
        Axis = axis;
        _changeObserver = changeObserver;
    }

    /// <summary>
    /// Must run before Notify can deliver anything. The axis-level sets are registered first. Each
    /// sub-object is then read from the current load group, and a missing group or sub-object
    /// passes null, which leaves that field null.
    /// </summary>
    public void RegisterForEvents()
    {
        if (Axis == null)
        {
            return;
        }

        _changeObserver.Register(this, Axis.Id, _loadNotifications);
        _changeObserver.Register(this, Axis.Id, _loadDistributionNotifications);
        RegisterLoadCycleAdapter(Axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle());
        RegisterMechanicalSystemAdapter(Axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem());
        RegisterMotionProfileAdapter(Axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile());
    }

    public void UnregisterFromEvents()
    {
        // Removes every registration of this instance, including those for sub-objects, but leaves
        // the adapter fields holding their last values.
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// Uses only the size of entries: an empty set throws ArgumentOutOfRangeException. Otherwise
    /// the current load cycle is fetched again from the axis, so creation and removal are handled
    /// the same way. For example, if the group now has no load cycle, the old subscription is
    /// dropped and LoadCycle stays null.
    /// </summary>
    private void OnLoadCycleCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
    {
        if (entries.Count < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(entries));
        }

        // registering and unregistering in the client will be done in one step.
        RegisterLoadCycleAdapter(Axis?.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle());
        // Raised after removal as well, because the inputs changed either way.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Same pattern as OnLoadCycleCreatedOrRemoved, applied to the mechanical system.
    /// </summary>
    private void OnMechanicalSystemCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
    {
        if (entries.Count < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(entries));
        }

        // registering and unregistering in the client will be done in one step.
        RegisterMechanicalSystemAdapter(Axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem());
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Same pattern as OnLoadCycleCreatedOrRemoved, applied to the motion profile.
    /// </summary>
    private void OnMotionProfileCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
    {
        if (entries.Count < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(entries));
        }

        // registering and unregistering in the client will be done in one step.
        RegisterMotionProfileAdapter(Axis?.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile());
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Unregisters the previous load cycle first so notifications for its id stop reaching Notify.
    /// Passing the same object registers it again; passing null only clears it.
    /// </summary>
    private void RegisterLoadCycleAdapter(ILoadCycle? loadCycle)
    {
        UnRegisterLoadCycleAdapter();

        if (loadCycle != null)
        {
            LoadCycle = loadCycle;
            _changeObserver.Register(this, LoadCycle.Id, _loadCycleNotifications);
        }
    }

    private void UnRegisterLoadCycleAdapter()
    {
        if (LoadCycle != null)
        {
            _changeObserver.UnRegister(this, LoadCycle.Id);
            LoadCycle = null;
        }
    }

    private void RegisterMechanicalSystemAdapter(IMechanicalSystem? mechanicalSystem)
    {
        UnRegisterMechanicalSystemAdapter();

        if (mechanicalSystem != null)
        {
            MechanicalSystem = mechanicalSystem;
            _changeObserver.Register(this, MechanicalSystem.Id, _mechanicalSystemNotifications);
        }
    }

    private void UnRegisterMechanicalSystemAdapter()
    {
        if (MechanicalSystem != null)
        {
            _changeObserver.UnRegister(this, MechanicalSystem.Id);
            MechanicalSystem = null;
        }
    }

    private void RegisterMotionProfileAdapter(IMotionProfile? motionProfile)
    {
        UnRegisterMotionProfileAdapter();

        if (motionProfile != null)
        {
            MotionProfile = motionProfile;
            _changeObserver.Register(this, MotionProfile.Id, MotionProfileNotifications);
        }
    }

    private void UnRegisterMotionProfileAdapter()
    {
        if (MotionProfile != null)
        {
            _changeObserver.UnRegister(this, MotionProfile.Id);
            MotionProfile = null;
        }
    }

    /// <summary>
    /// The axis container is handled first because an availability change there can replace
    /// LoadCycle, MechanicalSystem or MotionProfile, and the later lookups then search this batch
    /// for the new object's id. FirstOrDefault takes only the first container for each id. Each
    /// handler ignores a null result.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleLoadNotifications(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis?.Id));

        if (LoadCycle != null)
        {
            HandleLoadCycleNotifications(
                notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == LoadCycle.Id));
        }

        if (MechanicalSystem != null)
        {
            HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationContainer =>
                notificationContainer.ObjectId == MechanicalSystem.Id));
        }

        if (MotionProfile != null)
        {
            HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationContainer =>
                notificationContainer.ObjectId == MotionProfile.Id));
        }
        
        // The axis container is looked up again because load distribution ids arrive on the axis
        // id. For an axis that is neither gantry nor main-sub, these ids are dropped even though
        // RegisterForEvents subscribed to them.
        if (Axis?.GetLoadDistributionSettings()?.IsGantry() == true || Axis?.GetLoadDistributionSettings()?.IsMainSub() == true)
        {
            HandleLoadDistributionNotifications(
                notifications.FirstOrDefault(
                    notificationContainer =>
                        notificationContainer.ObjectId == Axis.Id));
        }
    }

    /// <summary>
    /// Each availability id is checked on its own. A batch carrying all three therefore
    /// re-registers all three sub-objects and raises InputChanged three times. A notification
    /// without AdditionalInfo is skipped.
    /// </summary>
    private void HandleLoadNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        var loadCycleNotificationsContainer = occurredNotifications.GetNotifications()
            .FirstOrDefault(
                notification => notification.NotificationId ==
                                NotificationIds.LOAD_GROUP_LOAD_CYCLE_AVAILABILITY_CHANGED);
        var mechanicalSystemNotificationsContainer = occurredNotifications.GetNotifications()
            .FirstOrDefault(
                notification => notification.NotificationId ==
                                NotificationIds.LOAD_GROUP_MECHANICAL_SYSTEM_AVAILABILITY_CHANGED);
        var motionProfileNotificationsContainer = occurredNotifications.GetNotifications()
            .FirstOrDefault(
                notification => notification.NotificationId ==
                                NotificationIds.LOAD_GROUP_MOTION_PROFILE_AVAILABILITY_CHANGED);

        if (loadCycleNotificationsContainer?.AdditionalInfo != null)
        {
            OnLoadCycleCreatedOrRemoved(loadCycleNotificationsContainer?.AdditionalInfo.ObjectExistenceChanges);
        }

        if (mechanicalSystemNotificationsContainer?.AdditionalInfo != null)
        {
            OnMechanicalSystemCreatedOrRemoved(mechanicalSystemNotificationsContainer.AdditionalInfo
                .ObjectExistenceChanges);
        }

        if (motionProfileNotificationsContainer?.AdditionalInfo != null)
        {
            OnMotionProfileCreatedOrRemoved(motionProfileNotificationsContainer.AdditionalInfo.ObjectExistenceChanges);
        }
    }

    private void HandleLoadCycleNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Any overlap between the ids that occurred and the subscribed set counts. For example, a
        // container holding only LOAD_CYCLE_PARAMETER_CHANGED gives one match and one
        // InputChanged.
        var intersect = occurredNotifications.GetNotificationIds().Intersect(_loadCycleNotifications).ToList();

        if (intersect.Count != 0)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void HandleMechanicalSystemNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        var intersect = occurredNotifications.GetNotificationIds().Intersect(_mechanicalSystemNotifications).ToList();
        if (intersect.Count != 0)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void HandleMotionProfileNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        var intersect = occurredNotifications
            .GetNotificationIds()
            .Intersect(MotionProfileNotifications).ToList();

        if (intersect.Count != 0)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void HandleLoadDistributionNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Matches when the load distribution's parameter changed, its result object changed, or
        // both; either way InputChanged is raised once.
        var intersect = occurredNotifications.GetNotificationIds().Intersect(_loadDistributionNotifications).ToList();

        if (intersect.Count != 0)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Inside the class, this.GetType() binds to object.GetType and not to this explicit interface
    /// member. It therefore returns the runtime type of the derived strategy instead of recursing.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return this.GetType();
    }
}
