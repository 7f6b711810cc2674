/*
 * Supplies the mechanical-system validation with its input, and stores its result and state on the
 * mechanical system that the axis's load group currently owns. RegisterForEvents subscribes to the
 * creation or removal notification on the axis id and at once looks up the current mechanical
 * system, which it then also watches for transmission changes. Each such change, and each creation
 * or removal, raises InputChanged. While no mechanical system is held, IsCalculationNecessary is
 * false and the result and state setters and deleters do nothing.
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
using Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMechanicalSystem;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class ValidateMechanicalSystemBrokerStrategy : IBrokerStrategy<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>, IChangeNotifiable
{
    private readonly ILoadAdapter _loadAdapter;
    private readonly IChangeObserver _changeObserver;
    private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;

    /// <summary>
    /// These notification ids are watched on the object whose id is the load adapter's axis id.
    /// </summary>
    private readonly HashSet<int> _loadNotifications = [
        NotificationLoad.MechanicalSystemCreatedOrRemoved
    ];
    private readonly HashSet<int> _mechanicalSystemNotifications = [
        Shared.Load.Infrastructure.Adapter.Interfaces.NotificationMechanicalSystem.TransmissitionChanged
    ];

    /// <summary>
    /// This field stays null until RegisterForEvents runs, and whenever the load group or its
    /// mechanical system is missing.
    /// </summary>
    private IMechanicalSystem _mechanicalSystemAdapter;
    public event EventHandler? InputChanged;

    public ValidateMechanicalSystemBrokerStrategy(ILoadAdapter loadAdapter, IChangeObserver changeObserver, IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory)
    {
        _loadAdapter = loadAdapter;
        _changeObserver = changeObserver;
        _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
    }

    public ValidateMechanicalSystemInput GetInputData()
    {
        return new ValidateMechanicalSystemInput(_mechanicalSystemCalculatorFactory.Create(_loadAdapter.GetAxisId()));
    }

    public bool IsCalculationNecessary()
    {
        return _mechanicalSystemAdapter != null;
    }

    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    public void SetValidationResult(ValidateMechanicalSystemResult result)
    {
        _mechanicalSystemAdapter?.SetMechanicalSystemValidationResult(result);
    }

    public void SetValidationState(ValidationState validationState)
    {
        _mechanicalSystemAdapter?.SetMechanicalSystemValidationState(validationState);
    }

    public void DeleteValidationResult()
    {
        _mechanicalSystemAdapter?.DeleteMechanicalSystemValidationResult();
    }

    public void DeleteValidationState()
    {
        _mechanicalSystemAdapter?.DeleteMechanicalSystemValidationState();
    }

    /// <summary>
    /// The handler runs once right after registering, so the current mechanical system is picked up
    /// and InputChanged fires before any notification arrives.
    /// </summary>
    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _loadAdapter.GetAxisId(), _loadNotifications);
        OnMechanicalSystemCreatedOrRemoved();
    }

    public void UnregisterFromEvents()
    {
        // Only the observer registrations change here; _mechanicalSystemAdapter keeps its value,
        // so the setters still reach that adapter afterwards.
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// The old adapter is unregistered before the current one is looked up, so a replaced or
    /// removed mechanical system stops being watched under its old id. InputChanged is raised even
    /// when no new system is found.
    /// </summary>
    private void OnMechanicalSystemCreatedOrRemoved()
    {
        UnRegisterMechanicalSystemAdapter();
        RegisterMechanicalSystemAdapter(_loadAdapter.GetLoadGroup()?.GetMechanicalSystem());
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void RegisterMechanicalSystemAdapter(IMechanicalSystem mechanicalSystem)
    {
        if (mechanicalSystem != null)
        {
            _mechanicalSystemAdapter = mechanicalSystem;
            _changeObserver.Register(this, _mechanicalSystemAdapter.Id, _mechanicalSystemNotifications);
        }
    }

    private void UnRegisterMechanicalSystemAdapter()
    {
        if (_mechanicalSystemAdapter != null)
        {
            _changeObserver.UnRegister(this, _mechanicalSystemAdapter.Id);
            _mechanicalSystemAdapter = null;
        }
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The axis container is handled first because it can swap _mechanicalSystemAdapter. The
        // lookup below then matches the new adapter's id: after a replacement from id 7 to id 9,
        // only the container for 9 is examined.
        HandleLoadNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _loadAdapter.GetAxisId()));

        if (_mechanicalSystemAdapter != null)
        {
            HandleMechaniclaSystemNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _mechanicalSystemAdapter.Id));
        }
    }

    private void HandleLoadNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Any notification whose id is in _loadNotifications counts, and duplicates cause a single
        // refresh because only the first match is taken.
        var mechanicalSystemAdapterCreatedOrRemoved = occurredNotifications.GetNotifications().FirstOrDefault(notification => _loadNotifications.Contains(notification.NotificationId));
        if (mechanicalSystemAdapterCreatedOrRemoved != null)
        {
            OnMechanicalSystemCreatedOrRemoved();
        }
    }
    
    private void HandleMechaniclaSystemNotifications(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Ids outside _mechanicalSystemNotifications are ignored, and several matching ids in one
        // batch raise InputChanged only once.
        if (occurredNotifications.GetNotificationIds().Intersect(_mechanicalSystemNotifications).Any())
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
