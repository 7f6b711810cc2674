/*
 * Supplies the motion-profile validation with its input, and stores the result and state on the
 * motion profile of the axis's load group. It watches three sources: the axis, for creation or
 * removal of the mechanical system or the motion profile; the motion profile, for one notification
 * id; and the mechanical system, for transmission changes. Creation or removal re-fetches and
 * re-registers the affected adapter, and every relevant notification raises InputChanged. Only the
 * motion profile decides whether a calculation is needed and where results go; the mechanical
 * system is tracked only as another trigger for InputChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using JetBrains.Annotations;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMotionProfile;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class ValidateMotionProfileBrokerStrategy : IBrokerStrategy<ValidateMotionProfileInput, ValidateMotionProfileResult>, IChangeNotifiable
{
    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;

    /// <summary>
    /// Both ids are watched on the object whose id is the axis id.
    /// </summary>
    private readonly HashSet<int> _loadNotifications = [
        NotificationLoad.MechanicalSystemCreatedOrRemoved,
        NotificationLoad.MotionProfileCreatedOrRemoved
    ];
    /// <summary>
    /// This is the single notification id watched on the motion profile object.
    /// </summary>
    private readonly HashSet<int> _motionProfileNotifications = [
        60409
    ];
    private readonly HashSet<int> _mechanicalSystemNotifications = [
        Shared.Load.Infrastructure.Adapter.Interfaces.NotificationMechanicalSystem.TransmissitionChanged
    ];

    /// <summary>
    /// This field is null until RegisterForEvents runs, or while the load group has no motion
    /// profile; every result and state call below then does nothing.
    /// </summary>
    private IMotionProfile _motionProfileAdapter;
    private IMechanicalSystem _mechanicalSystemAdapter;
    public event EventHandler? InputChanged;

    public ValidateMotionProfileBrokerStrategy(IAxis axis, IChangeObserver changeObserver, IMotionProfileCalculatorFactory motionProfileCalculatorFactory)
    {
        _axis = axis;
        _changeObserver = changeObserver;
        _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
    }

    public ValidateMotionProfileInput GetInputData()
    {
        return new ValidateMotionProfileInput(_motionProfileCalculatorFactory.Create(_axis.Id));
    }

    public bool IsCalculationNecessary()
    {
        return _motionProfileAdapter != null;
    }

    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    public void SetValidationResult(ValidateMotionProfileResult result)
    {
        // The result is stored with a derived flag: ProfileIsValid true gives ValidationResult.Ok,
        // and false gives ValidationResult.Error.
        _motionProfileAdapter?.SetMotionProfileValidationResult(result.ProfileIsValid ? ValidationResult.Ok : ValidationResult.Error, result);
    }

    public void SetValidationState(ValidationState validationState)
    {
        _motionProfileAdapter?.SetMotionProfileValidationState(validationState);
    }

    public void DeleteValidationResult()
    {
        _motionProfileAdapter?.DeleteMotionProfileValidationResult();
    }

    public void DeleteValidationState()
    {
        _motionProfileAdapter?.DeleteMotionProfileValidationState();
    }

    /// <summary>
    /// Unlike the creation or removal handlers, this first pickup of both adapters raises no
    /// InputChanged.
    /// </summary>
    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _axis.Id, _loadNotifications);
        // GetLoadGroup may return null, and then nothing is registered and the field stays null.
        RegisterMotionProfileAdapter(_axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile());
        RegisterMechanicalSystem(_axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem());
    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// The old motion profile is unregistered before the current one is fetched, so the observer
    /// drops the old id. InputChanged is raised even when no profile is found.
    /// </summary>
    private void AxisOnMotionProfileCreatedOrRemoved()
    {
        UnRegisterMotionProfileAdapter();
        RegisterMotionProfileAdapter(_axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile());
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
    
    private void AxisOnMechanicalSystemCreatedOrRemoved()
    {
        UnRegisterMechanicalSystem();
        RegisterMechanicalSystem(_axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem());
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void RegisterMotionProfileAdapter(IMotionProfile motionProfile)
    {
        if (motionProfile != null)
        {
            _motionProfileAdapter = motionProfile;
            _changeObserver.Register(this, _motionProfileAdapter.Id, _motionProfileNotifications);
        }
    }

    private void UnRegisterMotionProfileAdapter()
    {
        if (_motionProfileAdapter != null)
        {
            _changeObserver.UnRegister(this, _motionProfileAdapter.Id);
            _motionProfileAdapter = null;
        }
    }
    
    private void RegisterMechanicalSystem(IMechanicalSystem mechanicalSystem)
    {
        if (mechanicalSystem != null)
        {
            _mechanicalSystemAdapter = mechanicalSystem;
            _changeObserver.Register(this, _mechanicalSystemAdapter.Id, _mechanicalSystemNotifications);
        }
    }

    private void UnRegisterMechanicalSystem()
    {
        if (_mechanicalSystemAdapter != null)
        {
            _changeObserver.UnRegister(this, _mechanicalSystemAdapter.Id);
            _mechanicalSystemAdapter = null;
        }
    }

    /// <summary>
    /// The axis container is handled first, since it can replace either adapter; the later lookups
    /// then match the ids of the newly registered adapters.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleLoadNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _axis.Id));

        if (_motionProfileAdapter != null)
        {
            HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _motionProfileAdapter.Id));
        }

        if (_mechanicalSystemAdapter != null)
        {
            HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _mechanicalSystemAdapter.Id));
        }
    }

    private void HandleLoadNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Both notifications can arrive in one batch. In that case the mechanical system is
        // refreshed first and the motion profile second, and InputChanged is raised twice.
        var axisDeleted = occurredNotifications.GetNotifications().FirstOrDefault(notification => notification.NotificationId == NotificationLoad.MechanicalSystemCreatedOrRemoved);
        var motionProfileDeleted = occurredNotifications.GetNotifications().FirstOrDefault(notification => notification.NotificationId == NotificationLoad.MotionProfileCreatedOrRemoved);
        
        if (axisDeleted != null)
        {
            AxisOnMechanicalSystemCreatedOrRemoved();
        }
        
        if (motionProfileDeleted != null)
        {
            AxisOnMotionProfileCreatedOrRemoved();
        }

    }
    
    private void HandleMotionProfileNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Ids other than the watched one are ignored, and several matches in one batch raise
        // InputChanged only once.
        if (occurredNotifications.GetNotificationIds().Intersect(_motionProfileNotifications).Any())
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    private void HandleMechanicalSystemNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Transmission changes only signal new input. They do not affect IsCalculationNecessary,
        // which looks at the motion profile alone.
        if (occurredNotifications.GetNotificationIds().Intersect(_mechanicalSystemNotifications).Any())
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
