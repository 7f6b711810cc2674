/*
 * Supplies a motion-profile curve service with input and receives its state and result, while
 * keeping that input current through change notifications. RegisterForEvents subscribes to the
 * load adapter's axis id, the axis, and whichever motion profile, mechanical system and motor
 * exist at that moment, caching those objects. Notify then routes each batch to per-object
 * handlers, which re-register when objects appear or vanish and raise InputChanged. The consumer
 * answers by calling GetInputData, which builds the input from the cached objects and any result
 * handed over through SetMotionProfileResult. Results and state coming back are stored and
 * announced through CurvesChanged and StateChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;

namespace Desktop.Load.UI.Backend.MotionProfile;

/// <summary>
/// Acts as the strategy for a controller typed on the curve input and result, and as a change
/// observer target through IChangeNotifiable.
/// </summary>
public class MotionProfileCurvesControllerStrategy : IControllerStrategy<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>, IChangeNotifiable
{
    /// <summary>
    /// Can fire several times inside one Notify call, once for each handler that finds a matching
    /// notification.
    /// </summary>
    public event EventHandler InputChanged;
    public event EventHandler CurvesChanged;
    public event EventHandler StateChanged;

    private readonly ILoadAdapter _loadAdapter;
    private readonly IReadOnlyAxis _axis;
    private IReadOnlyMotionProfile _motionProfile;
    private IReadOnlyMechanicalSystem _mechanicalSystem;
    private IReadOnlyMotor _motor;
    private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
    private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;
    private readonly IMotorDataForMotionProfileFactory _motorDataForMotionProfileFactory;

    private CreateMotionProfileCurvesResult _curves;
    /// <summary>
    /// The setter raises CurvesChanged on every assignment, including null or the same instance.
    /// </summary>
    public CreateMotionProfileCurvesResult Curves
    {
        get { return _curves; }

        private set
        {
            _curves = value;
            CurvesChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private SearchServiceState _state;

    /// <summary>
    /// As with Curves, every assignment raises StateChanged, with no equality check.
    /// </summary>
    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// Each id set below is passed to _changeObserver.Register for its object id and also used to
    /// filter incoming notifications. In HandleLoadNotifications, the two ids here are looked up
    /// one by one, not via the set.
    /// </summary>
    private readonly HashSet<int> _loadNotifications = new HashSet<int>
    {
        60003,
        60002
    };

    /// <summary>
    /// Used both for registration and as the match set in HandleAxisNotifications, where any member
    /// selects the notification passed to OnMotorCreatedOrRemoved.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new HashSet<int>
    {
        20001,
        20002
    };

    private readonly HashSet<int> _mechanicalSystemNotifications = new HashSet<int>
    {
        60303,
        60130
    };

    private readonly HashSet<int> _motionProfileNotifications = new HashSet<int>
    {
        60403
    };

    private readonly HashSet<int> _motorNotifications = new HashSet<int>
    {
        30000
    };

    /// <summary>
    /// Pending result from SetMotionProfileResult; GetInputData consumes it once and then clears
    /// it.
    /// </summary>
    private CalculateMotionProfileResult _motionProfileResult;

    /// <summary>
    /// Fallback load cycle paired with _motionProfileResult and cleared with it.
    /// </summary>
    private LoadCycleData _lastValidLoadCycle;

    private readonly IChangeObserver _changeObserver;

    public MotionProfileCurvesControllerStrategy(IAxis axis,
        IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
        IMotionProfileCalculatorFactory motionProfileCalculatorFactory,
        IMotorDataForMotionProfileFactory motorDataForMotionProfileFactory,
        IChangeObserver changeObserver)
    {
        _axis = axis;
        // The load adapter is fetched once here; all later load-group lookups go through this
        // instance.
        _loadAdapter = axis.GetLoadAdapter();
        _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
        _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
        _motorDataForMotionProfileFactory = motorDataForMotionProfileFactory;
        _changeObserver = changeObserver;
    }

    /// <summary>
    /// The motion profile and mechanical system are registered only when the load group and object
    /// exist now. Ones created later are picked up via the load notifications registered first.
    /// </summary>
    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _loadAdapter.GetAxisId(), _loadNotifications);

        var motionProfile = _loadAdapter.GetLoadGroup()?.GetMotionProfile();
        if (motionProfile != null)
        {
            RegisterForMotionProfileEvents(motionProfile);
        }

        var mechanicalSystem = _loadAdapter.GetLoadGroup()?.GetMechanicalSystem();
        if (mechanicalSystem != null)
        {
            RegisterForMechanicsEvents(mechanicalSystem);
        }

        _changeObserver.Register(this, _axis.Id, _axisNotifications);

        RegisterForMotorIfAvailable();
    }

    public void UnregisterFromEvents()
    {
        // Removes every registration for this instance. The cached profile, mechanics and motor
        // fields keep their values until a later registration overwrites them.
        _changeObserver.UnRegisterAll(this);
    }

    public ValidationState GetStateOfInputs()
    {
        // No validation is performed; inputs are always reported as complete.
        return ValidationState.Done;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
        // ProgressBars are currently not supported
    }

    public void SetSearchServiceResult(CreateMotionProfileCurvesResult result)
    {
        Curves = result;
    }

    public CreateMotionProfileCurvesInput GetInputData()
    {
        // Defaults: an empty load cycle, a fresh Transmission, and null definition and calculators
        // unless the steps below fill them.
        var loadCycle = new LoadCycleData();
        var transmission = new Transmission();
        MechanicalSystemDefinition definition = null;
        IMechanicalSystemCalculator mechanicalSystemCalculator = null;
        IMotionProfileCalculator motionProfileCalculator = null;

        if (_mechanicalSystem is not null)
        {
            // The Try result is ignored; the out parameter is still assigned, so definition holds
            // whatever the call produced.
            _mechanicalSystem.TryGetMechanicalSystemDefinition(out definition);
            mechanicalSystemCalculator = _mechanicalSystemCalculatorFactory.Create(_axis.Id);
        }

        // Motor data is requested even when no motor is cached. A missing inertia becomes the
        // default value of its type through GetValueOrDefault.
        var motorData = _motorDataForMotionProfileFactory.CreateMotorData(_axis.Id);

        // With a pending result, its load cycle is used and no motion profile calculator is
        // created, so that argument stays null. Example: the result is invalid,
        // _lastValidLoadCycle is null and the profile has a last valid result, so that result's
        // load cycle is used. If there is no profile either, the invalid result's own load cycle
        // is used.
        if (_motionProfileResult is not null)
        {
            loadCycle = _motionProfileResult.LoadCycle;
            if (!_motionProfileResult.ProfileIsValid)
            {
                loadCycle = GetLastValidLoadCycle() ?? _motionProfileResult.LoadCycle;
            }

            // Clearing makes the handed-over result one-shot; the next call takes the else branch.
            _motionProfileResult = null;
            _lastValidLoadCycle = null;
        }
        else
        {
            // Without a pending result, a calculator is supplied and the load cycle comes from the
            // profile's last valid result. It stays empty when there is no profile or no valid
            // result.
            motionProfileCalculator = _motionProfileCalculatorFactory.Create(_axis.Id);

            if (_motionProfile is not null && _motionProfile.TryGetLastValidResult(out var lastValidResult))
            {
                loadCycle = lastValidResult.LoadCycle;
            }
        }

        return new CreateMotionProfileCurvesInput(mechanicalSystemCalculator, motionProfileCalculator,
            transmission, definition, motorData.MotorInertia.GetValueOrDefault(), loadCycle, false);
    }

    /// <summary>
    /// Lookup order: the explicitly passed cycle, then the cached profile's last valid result, then
    /// null.
    /// </summary>
    private LoadCycleData? GetLastValidLoadCycle()
    {
        if (_lastValidLoadCycle is not null)
        {
            return _lastValidLoadCycle;
        }

        if (_motionProfile is null || !_motionProfile.TryGetLastValidResult(out var lastValidResult))
        {
            return null;
        }

        return lastValidResult.LoadCycle;
    }

    /// <summary>
    /// Raising InputChanged here makes the consumer call GetInputData, which consumes both stored
    /// values.
    /// </summary>
    public void SetMotionProfileResult(CalculateMotionProfileResult motionProfileResult,
        LoadCycleData? lastValidLoadCycle)
    {
        _motionProfileResult = motionProfileResult;
        _lastValidLoadCycle = lastValidLoadCycle;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// An empty set throws. Only the first entry enumerated decides between unregistering and
    /// re-registering.
    /// </summary>
    private void OnMotionProfileCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
    {
        if (entries.Count < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(entries));
        }

        if (entries.FirstOrDefault().ChangeType == ObjectChangeType.Deleted)
        {
            UnRegisterFromMotionProfileEvents();
        }
        else
        {
            // Re-reads the profile from the load group. If it is null, nothing is registered and
            // _motionProfile keeps its previous value.
            RegisterForMotionProfileEvents(_loadAdapter.GetLoadGroup()?.GetMotionProfile());
        }

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Same flow as for the motion profile but for the mechanical system, without the empty-set
    /// check.
    /// </summary>
    private void OnMechanicsCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
    {
        if (entries.FirstOrDefault().ChangeType == ObjectChangeType.Deleted)
        {
            UnRegisterFromMechanicsEvents();
        }
        else
        {
            RegisterForMechanicsEvents(_loadAdapter.GetLoadGroup()?.GetMechanicalSystem());
        }

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// An empty set throws. Otherwise the first entry's change type decides, and re-registration
    /// reads the motor from the axis again.
    /// </summary>
    private void OnMotorCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
    {
        if (entries.Count < 1)
        {
            throw new InvalidOperationException("entries");
        }

        if (entries.First().ChangeType == ObjectChangeType.Deleted)
        {
            UnregisterFromMotorIfAvailable();
        }
        else
        {
            RegisterForMotorIfAvailable();
        }
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// A null argument is ignored, leaving any earlier cached system and registration untouched.
    /// </summary>
    private void RegisterForMechanicsEvents(IReadOnlyMechanicalSystem mechanicalSystem)
    {
        if (mechanicalSystem != null)
        {
            _mechanicalSystem = mechanicalSystem;
            _changeObserver.Register(this, _mechanicalSystem.Id,
                _mechanicalSystemNotifications);
        }
    }

    private void RegisterForMotionProfileEvents(IReadOnlyMotionProfile profile)
    {
        if (profile != null)
        {
            _motionProfile = profile;
            _changeObserver.Register(this, _motionProfile.Id,
                _motionProfileNotifications);
        }
    }

    /// <summary>
    /// Nulling the cache makes Notify skip mechanical system notifications until a new system is
    /// registered.
    /// </summary>
    private void UnRegisterFromMechanicsEvents()
    {
        if (_mechanicalSystem != null)
        {
            _changeObserver.UnRegister(this, _mechanicalSystem.Id);
            _mechanicalSystem = null;
        }
    }

    private void UnRegisterFromMotionProfileEvents()
    {
        if (_motionProfile != null)
        {
            _changeObserver.UnRegister(this, _motionProfile.Id);
            _motionProfile = null;
        }
    }

    /// <summary>
    /// _motor is overwritten even with null, so when the axis has no motor, Notify skips motor
    /// handling.
    /// </summary>
    private void RegisterForMotorIfAvailable()
    {
        _motor = _axis.GetMotor();
        if (_motor != null)
        {
            _changeObserver.Register(this, _motor.Id, _motorNotifications);
        }
    }

    private void UnregisterFromMotorIfAvailable()
    {
        if (_motor != null)
        {
            _changeObserver.UnRegister(this, _motor.Id);
            _motor = null;
        }
    }

    /// <summary>
    /// Load and axis containers are handled first because they can register or unregister the
    /// profile, mechanics or motor. For example, a profile created in this batch is cached by
    /// HandleLoadNotifications, and the null check below then already sees it, so its own
    /// notifications in the same batch are handled too. Only the first container per object id is
    /// used.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleLoadNotifications(notifications.FirstOrDefault(notificationsContainer =>
            notificationsContainer.ObjectId == _loadAdapter.GetAxisId()));

        HandleAxisNotifications(notifications.FirstOrDefault(notificationsContainer =>
            notificationsContainer.ObjectId == _axis.Id));

        if (_mechanicalSystem != null)
        {
            HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationsContainer =>
                notificationsContainer.ObjectId == _mechanicalSystem.Id));
        }

        if (_motionProfile != null)
        {
            HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationsContainer =>
                notificationsContainer.ObjectId == _motionProfile.Id));
        }

        if (_motor != null)
        {
            HandleMotorNotifications(notifications.FirstOrDefault(notificationsContainer =>
                notificationsContainer.ObjectId == _motor.Id));
        }
    }

    private void HandleLoadNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Both notifications are searched separately. Each one needs AdditionalInfo; those without
        // it are ignored.
        var motionProfileCreatedOrRemovedNotifications = occurredNotifications
            .GetNotifications().FirstOrDefault(notification =>
                notification.NotificationId == 60003);

        var mechanicalSystemCreatedOrRemovedNotification = occurredNotifications
            .GetNotifications().FirstOrDefault(notification =>
                notification.NotificationId == 60002);

        if (motionProfileCreatedOrRemovedNotifications?.AdditionalInfo != null)
        {
            OnMotionProfileCreatedOrRemoved(motionProfileCreatedOrRemovedNotifications.AdditionalInfo
                .ObjectExistenceChanges);
        }

        if (mechanicalSystemCreatedOrRemovedNotification?.AdditionalInfo != null)
        {
            OnMechanicsCreatedOrRemoved(mechanicalSystemCreatedOrRemovedNotification.AdditionalInfo
                .ObjectExistenceChanges);
        }
    }

    private void HandleAxisNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Only the first notification that matches any axis id is processed per batch.
        var motorCreatedOrRemovedNotification = occurredNotifications
            .GetNotifications().FirstOrDefault(notification =>
                _axisNotifications.Contains(notification.NotificationId));

        if (motorCreatedOrRemovedNotification?.AdditionalInfo != null)
        {
            OnMotorCreatedOrRemoved(motorCreatedOrRemovedNotification.AdditionalInfo.ObjectExistenceChanges);
        }
    }

    private void HandleMechanicalSystemNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Any overlap with the registered ids raises InputChanged once for this container, however
        // many ids match.
        if (occurredNotifications.GetNotificationIds().Intersect(_mechanicalSystemNotifications).Any())
        {
            InputChanged?.Invoke(this,EventArgs.Empty);
        }
    }

    private void HandleMotionProfileNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Same rule as for the mechanical system, applied to the cached profile's container.
        if (occurredNotifications.GetNotificationIds().Intersect(_motionProfileNotifications).Any())
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void HandleMotorNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Same rule, applied to the cached motor's container.
        if (occurredNotifications.GetNotificationIds().Intersect(_motorNotifications).Any())
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Explicit interface implementation. The inner call resolves to object.GetType, so it returns
    /// the runtime type without recursion.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
