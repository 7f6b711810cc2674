/*
 * Feeds the electrical braking ramp validation for one axis and writes its state and result back
 * to the axis's load group. RegisterForEvents subscribes this object to the change observer for
 * the axis id and, when a load group exists, for its mechanical system and motion profile ids.
 * Notify then picks the container for each of those ids and passes it to a handler that calls
 * InvokeInputChanged when a watched notification id occurred. GetInputData wraps a calculator from
 * the factory, and every set or delete call goes through the load group and is skipped when there
 * is none.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateBrake;

public class ValidateBrakeBrokerStrategy : AbstractMechanicalSystemBrokerStrategy, IBrokerStrategy<ValidateElectricalBrakingRampDataInput, ValidateElectricalBrakingRampDataResult>, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IElectricalBrakingRampCalculatorFactory _electricalBrakingRampCalculatorFactory;

    private IMechanicalSystem _mechanicalSystemAdapter;
    private IMotionProfile _motionProfileAdapter;
    /// <summary>
    /// An extra notification id is registered on the motion profile next to the base class's
    /// MotionProfileNotifications, and a change with this id also counts as an input change.
    /// </summary>
    private readonly HashSet<int> _electricalBrakingRampNotifications = new()
    {
        60405
    };

    public ValidateBrakeBrokerStrategy(ILoadAdapter loadAdapter, IChangeObserver changeObserver, IElectricalBrakingRampCalculatorFactory electricalBrakingRampCalculatorFactory) : base(loadAdapter)
    {
        _changeObserver = changeObserver;
        _electricalBrakingRampCalculatorFactory = electricalBrakingRampCalculatorFactory;
    }

    public void RegisterForEvents()
    {
        // GetLoadGroup() may return null; null is then passed on, and the register methods skip
        // the subscription.
        RegisterMechanicalSystemAdapter(LoadAdapter.GetLoadGroup()?.GetMechanicalSystem());
        RegisterMotionProfileAdapter(LoadAdapter.GetLoadGroup()?.GetMotionProfile());
        
        _changeObserver.Register(this, LoadAdapter.GetAxisId(), LoadNotifications);
    }
    
    public void UnregisterFromEvents()
    {
        // Drops every registration of this object at once, covering the axis, mechanical system
        // and motion profile ids.
        _changeObserver.UnRegisterAll(this);
    }

    public ValidateElectricalBrakingRampDataInput GetInputData()
    {
        // The factory is asked for a new calculator on each call, keyed by the axis id.
        return new ValidateElectricalBrakingRampDataInput(_electricalBrakingRampCalculatorFactory.Create(LoadAdapter.GetAxisId()));
    }

    /// <summary>
    /// Always true here, and GetStateOfInputs always reports Done, so this strategy never holds the
    /// calculation back because of its own inputs.
    /// </summary>
    public bool IsCalculationNecessary()
    {
        return true;
    }

    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    public void SetValidationState(ValidationState validationState)
    {
        LoadAdapter.GetLoadGroup()?.SetElectricalBrakeValidationState(validationState);
    }

    public void SetValidationResult(ValidateElectricalBrakingRampDataResult result)
    {
        // IsValid false maps to Error and true maps to Ok; the full result is stored together with
        // that flag.
        var validationResult = ValidationResult.Ok;

        if (result.IsValid == false)
        {
            validationResult = ValidationResult.Error;
        }

        LoadAdapter.GetLoadGroup()?.SetElectricalBrakeValidationResult(validationResult, result);
    }

    public void DeleteValidationResult()
    {
        LoadAdapter.GetLoadGroup()?.DeleteElectricalBrakeValidationResult();
    }

    /// <summary>
    /// Left empty: the state is only ever written through SetValidationState.
    /// </summary>
    public void DeleteValidationState()
    {
    }

    protected override void RegisterMechanicalSystemAdapter(IMechanicalSystem mechanicalSystem)
    {
        if (mechanicalSystem != null)
        {
            _mechanicalSystemAdapter = mechanicalSystem;
            _changeObserver.Register(this, _mechanicalSystemAdapter.Id, MechanicalSystemNotifications);
        }
    }
    
    protected override void UnRegisterMechanicalSystemAdapter()
    {
        if (_mechanicalSystemAdapter != null)
        {
            // Clearing the field also stops Notify from looking up containers for the old id.
            _changeObserver.UnRegister(this, _mechanicalSystemAdapter.Id);
            _mechanicalSystemAdapter = null;
        }
    }
    
    protected override void RegisterMotionProfileAdapter(IMotionProfile motionProfile)
    {
        if (motionProfile != null)
        {
            _motionProfileAdapter = motionProfile;
            _changeObserver.Register(this, _motionProfileAdapter.Id, MotionProfileNotifications);
            // Two registrations are made on the same id, one for each notification set, and
            // HandleMotionProfileNotifications checks both sets.
            _changeObserver.Register(this, _motionProfileAdapter.Id, _electricalBrakingRampNotifications);
        }
    }

    protected override void UnRegisterMotionProfileAdapter()
    {
        if (_motionProfileAdapter != null)
        {
            _changeObserver.UnRegister(this, _motionProfileAdapter.Id);
            _motionProfileAdapter = null;
        }
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Each id is matched with FirstOrDefault, so only the first container with that ObjectId
        // is handled. The axis container is passed even when it is null, leaving that case to the
        // inherited handler.
        HandleLoadNotifications(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == LoadAdapter.GetAxisId()));
        
        if (_mechanicalSystemAdapter != null)
        {
            HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _mechanicalSystemAdapter.Id));
        }

        if (_motionProfileAdapter != null)
        {
            HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _motionProfileAdapter.Id));
        }
    }

    private void HandleMechanicalSystemNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }
        
        // Any overlap is enough. If the container holds ids a and b and only b is in the set,
        // InvokeInputChanged runs once.
        if (occurredNotifications.GetNotificationIds().Intersect(MechanicalSystemNotifications).Any())
        {
            InvokeInputChanged();
        }
    }

    private void HandleMotionProfileNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // If both sets overlap, the || short-circuits, so InvokeInputChanged still runs only once
        // for this container.
        if (occurredNotifications.GetNotificationIds().Intersect(MotionProfileNotifications).Any() ||
            occurredNotifications.GetNotificationIds().Intersect(_electricalBrakingRampNotifications).Any())
        {
            InvokeInputChanged();
        }
    }
}
