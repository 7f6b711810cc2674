/*
 * Feeds the load characteristic validation for one axis and keeps track of which load cycle it
 * listens to. RegisterForEvents subscribes to the axis id for _loadNotifications and to the load
 * group's current load cycle for _loadCycleNotifications. When Notify sees a watched axis
 * notification, the strategy re-reads the load cycle, moves its subscription there and raises
 * InputChanged; a watched load-cycle notification only raises InputChanged. Validation state and
 * result go to the load group and are skipped when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateLoadCharacteristicBroker;

public class ValidateLoadCharacteristicBrokerStrategy : IBrokerStrategy<ValidateLoadCharacteristicInput, ValidateLoadCharacteristicResult>, IChangeNotifiable
{
    private readonly ILoadAdapter _loadAdapter;
    private readonly IChangeObserver _changeObserver;
    private readonly ILoadCharacteristicCalculatorFactory _loadCharacteristicCalculatorFactory;
    /// <summary>
    /// This is the load cycle currently subscribed to. It is null when the load group or its cycle
    /// is missing, and Notify then ignores load-cycle containers.
    /// </summary>
    private ILoadCycle _loadCycle;

    private readonly HashSet<int> _loadNotifications = new()
    {
        60001
    };
    
    private readonly HashSet<int> _loadCycleNotifications = new()
    {
        60204
    };

    public ValidateLoadCharacteristicBrokerStrategy(ILoadAdapter loadAdapter, IChangeObserver changeObserver, ILoadCharacteristicCalculatorFactory loadCharacteristicCalculatorFactory)
    {
        _loadAdapter = loadAdapter;
        _changeObserver = changeObserver;
        _loadCharacteristicCalculatorFactory = loadCharacteristicCalculatorFactory;
    }

    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _loadAdapter.GetAxisId(), _loadNotifications);
        RegisterLoadCharacteristic(_loadAdapter.GetLoadGroup()?.GetLoadCycle());
    }
    
    /// <summary>
    /// The subscription is moved to the current cycle first, so a newly created cycle is watched
    /// from now on; the event then reports the change itself.
    /// </summary>
    private void OnLoadCreatedOrRemoved()
    {
        RegisterLoadCharacteristic(_loadAdapter.GetLoadGroup()?.GetLoadCycle());
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
    
    private void RegisterLoadCharacteristic(ILoadCycle loadCycle)
    {
        // Unregistering first keeps at most one load cycle subscribed; if the new cycle is null,
        // the strategy stays without one.
        UnRegisterLoadCharacteristic();
        
        if (loadCycle != null)
        {
            _loadCycle = loadCycle;
            _changeObserver.Register(this, _loadCycle.Id, _loadCycleNotifications);
        }
    }

    private void UnRegisterLoadCharacteristic()
    {
        if (_loadCycle != null)
        {
            _changeObserver.UnRegister(this, _loadCycle.Id);
            _loadCycle = null;
        }
    }

    public void UnregisterFromEvents()
    {
        // This also removes the load cycle subscription made in RegisterLoadCharacteristic.
        _changeObserver.UnRegisterAll(this);
    }

    public ValidateLoadCharacteristicInput GetInputData()
    {
        // A new calculator is created on each call, keyed by the axis id.
        return new ValidateLoadCharacteristicInput(_loadCharacteristicCalculatorFactory.Create(_loadAdapter.GetAxisId()));
    }

    public bool IsCalculationNecessary()
    {
        // Always true here, and GetStateOfInputs always reports Done, so the strategy adds no
        // gating of its own.
        return true;
    }

    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    public void SetValidationState(ValidationState validationState)
    {
        _loadAdapter.GetLoadGroup()?.SetLoadCharacteristicsValidationState(validationState);
    }

    public void SetValidationResult(ValidateLoadCharacteristicResult result)
    {
        // IsValid true maps to Ok and false maps to Error; the full result is stored alongside.
        var validationResult = result.IsValid
            ? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok
            : Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error;

        _loadAdapter.GetLoadGroup()?.SetLoadCharacteristicsValidationResult(validationResult, result);
    }

    public void DeleteValidationResult()
    {
        _loadAdapter.GetLoadGroup()?.DeleteLoadCharacteristicsValidationResult();
    }

    /// <summary>
    /// Left empty: state is only ever written through SetValidationState.
    /// </summary>
    public void DeleteValidationState()
    {
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The axis container is handled before the cycle lookup below, so a load change rebinds
        // _loadCycle first and the lookup then uses the new cycle's id.
        HandleLoadNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _loadAdapter.GetAxisId()));

        if (_loadCycle != null)
        {
            HandleLoadCycleNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _loadCycle.Id));
        }
    }
    
    private void HandleLoadNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // True when at least one notification has a NotificationId in _loadNotifications; a single
        // match is enough to rebind and raise the event.
        if (occurredNotifications.GetNotifications().FirstOrDefault(notification => _loadNotifications.Contains(notification.NotificationId)) != null)
        {
            OnLoadCreatedOrRemoved();
        }
    }

    private void HandleLoadCycleNotifications(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Any shared id raises the event once, however many ids match.
        if (occurredNotifications.GetNotificationIds().Intersect(_loadCycleNotifications).Any())
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Raised with EventArgs.Empty through ?.Invoke, so nothing happens when there are no
    /// subscribers.
    /// </summary>
    public event EventHandler InputChanged;
}
