/*
 * Watches an axis, its motor and its converter through a change observer and tells listeners when
 * the inputs of a motor calculation change. RegisterForEvents subscribes to the motor-existence
 * IDs on the axis. When the subclass reports the motor as relevant, it also subscribes to axis,
 * motor, converter and load notifications. Notify first re-runs registration for the part whose
 * existence changed, then hands the whole batch to the load handler, then raises InputChanged. The
 * Motor and Converter properties keep the parts that were registered, so unsubscribing uses their
 * IDs even after the axis has swapped parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.Common;

/// <summary>
/// Base class for axis motor and converter related data brokers.
/// </summary>
public abstract class AbstractMotorBroker<TInput, TResult> : IBrokerStrategy<TInput, TResult>, IChangeNotifiable
{
    /// <summary>
    /// Registered by RegisterForEvents and left out of UnRegisterEventsOnAxis, so creating or
    /// removing a motor is still seen while the motor is not relevant.
    /// </summary>
    protected HashSet<Int32> _motorExistenceNotification = new HashSet<Int32>
    {
        20001,
        20002
    };

    /// <summary>
    /// Axis IDs that only lead to InputChanged through Notify; they are subscribed only while the
    /// motor is relevant.
    /// </summary>
    private readonly HashSet<Int32> _axisNotifications = new()
    {
        20014,
        20101,
        20107,
        20111,
        20113,
        20120,
        60600,
        60602,
        60601,
        60603,
        60604,
        60605,
        60606,
        60607,
        50001
    };

    private readonly HashSet<int> _motorNotifications = new()
    {
        30009
    };

    private readonly HashSet<int> _converterNotifications = new()
    {
        40003
    };

    /// <summary>
    /// IDs that HandleAxisExistanceChanges treats as converter creation or removal; they are
    /// registered on the axis ID, not on the converter.
    /// </summary>
    private readonly HashSet<int> _converterExistenceNotification = new()
    {
        20005,
        20017,
        20018
    };


    #region delegates with implementations

    public event EventHandler InputChanged;
    protected IAxis Axis { get; }
    protected IMotor Motor { get; set; }
    protected IChangeObserver ChangeObserver { get; set; }
    protected ISizerGlobalization Globalization { get; set; }
    protected IConverter Converter { get; set; }
    protected ISizerLogging Logging { get; }
    protected IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
    protected ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    protected Load.Infrastructure.Factories.Interfaces.IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }
    public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

    /// <summary>
    /// Receives every notification batch and registers or unregisters together with the axis
    /// subscriptions.
    /// </summary>
    protected ILoad4DimensioningNotificationHandler LoadNotificationHandler { get; }

    protected AbstractMotorBroker(
        IAxis axis,
        IChangeObserver changeObserver,
        ISizerGlobalization globalization,
        ISizerLogging logging,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        Load.Infrastructure.Factories.Interfaces.IMechanicalSystemDataFactory mechanicalSystemDataFactory,
        ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory
    )
    {
        Axis = axis;
        ChangeObserver = changeObserver;
        Globalization = globalization;
        Logging = logging;
        ConfigResultsProviderFactory = configResultsProviderFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        MechanicalSystemDataFactory = mechanicalSystemDataFactory;
        AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        // The handler is built for this axis with this broker as its target; a null axis passes a
        // null ID.
        LoadNotificationHandler = loadNotificationHandlerFactory.Create(axis?.Id, this);
    }

    /// <summary>
    /// The motor-existence subscription comes first because RegisterRelevantEvents only clears the
    /// relevant sets and leaves it in place.
    /// </summary>
    public virtual void RegisterForEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _motorExistenceNotification);
        RegisterRelevantEvents();
    }

    public virtual void UnregisterFromEvents()
    {
        // One call drops every subscription of this broker, the motor-existence IDs included.
        ChangeObserver.UnRegisterAll(this);
    }

    public bool IsCalculationNecessary()
    {
        // Relevance is the only condition, so a broker whose motor is not relevant never asks for
        // a calculation.
        return IsMotorRelevant();
    }

    public virtual ValidationState GetStateOfInputs()
    {
        // Default for brokers that cannot judge their inputs; subclasses override it.
        return ValidationState.ValidationIsNotPossible;
    }

    public virtual void SetValidationState(ValidationState validationState)
    {
        // Does nothing while no motor is registered, for example while the motor is not relevant.
        Motor?.SetValidateMotorValidationState(validationState);
    }

    public virtual void DeleteValidationResult()
    {
        Motor?.DeleteValidateMotorValidationResult();
    }

    /// <summary>
    /// Cannot set the ValidationState for one Part.
    /// If one Part is no longer owned by a VA it and others from the same VA have to get a state of NeverChecked .
    /// Consequently we also need to delete the Result of a Validation in Sizer-Storage.
    /// We cannot do this one part alone, because if one Part is no longer owned by a VA
    /// we would delete all ValidationResults from all Parts belonging to the VA.
    /// </summary>
    public void DeleteValidationState()
    {
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the container for this axis is checked for existence IDs; FirstOrDefault yields
        // null when the batch has none, and that case is ignored.
        HandleAxisExistanceChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
        LoadNotificationHandler.Notify(notifications);
        // Raised for every batch after registrations are updated, so listeners read the new motor
        // and converter.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Updates registrations for notifications if the related motor or converter is created /deleted.
    /// </summary>
    protected virtual void HandleAxisExistanceChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null) return;
        // The motor and converter checks are independent: a container holding 20001 and 20005
        // re-registers both.
        if (occurredNotifications.GetNotificationIds().Contains(20001) ||
            occurredNotifications.GetNotificationIds().Contains(20002))

        {
            OnMotorCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(20005) ||
            occurredNotifications.GetNotificationIds().Contains(20017) ||
            occurredNotifications.GetNotificationIds().Contains(20018))
        {
            OnConverterCreatedOrRemoved();
        }
    }

    protected void RegisterRelevantEvents()
    {
        // Clearing first keeps repeated calls from subscribing twice. When the motor stops being
        // relevant, only the motor-existence subscription is left.
        UnRegisterRelevantEvents();
        if (!IsMotorRelevant()) return;
        RegisterEventsOnAxis();
        // The motor and converter are read from the axis now, so subscriptions follow whatever is
        // currently attached.
        RegisterEventsOnMotor(Axis.GetMotor());
        RegisterEventsOnConverter(Axis.GetConverter());
    }

    protected void UnRegisterRelevantEvents()
    {
        UnRegisterEventsOnAxis();
        UnRegisterEventsOnMotor();
        UnRegisterConverter();
    }

    /// <summary>
    /// Gates all relevant registrations and IsCalculationNecessary.
    /// </summary>
    protected abstract bool IsMotorRelevant();

    /// <summary>
    /// Event-handler signature for subclasses to wire to other events; it re-raises InputChanged
    /// with this broker as sender.
    /// </summary>
    protected void OnRelevantInputChanged(object sender, EventArgs e)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region converter behavior

    protected void RegisterEventsOnConverter(IConverter newConverter)
    {
        // The old converter is dropped before the null and relevance checks, so a removed
        // converter or an irrelevant motor leaves Converter null.
        UnRegisterConverter();
        if (newConverter == null) return;
        if (!IsMotorRelevant()) return;
        Converter = newConverter;
        ChangeObserver.Register(this, Converter.Id, _converterNotifications);
    }

    protected void UnRegisterConverter()
    {
        if (Converter == null) return;
        // Uses the stored ID, so the converter that was registered is released even when the axis
        // now holds another.
        ChangeObserver.UnRegister(this, Converter.Id);
        Converter = null;
    }

    protected void OnConverterCreatedOrRemoved()
    {
        // After ID 20017, for example, the axis' current converter, possibly null, replaces the
        // stored one.
        RegisterEventsOnConverter(Axis.GetConverter());
    }

    #endregion

    #region abstract methods

    public abstract TInput GetInputData();

    /// <summary>
    /// Reads the motor data of the axis' current motor.
    /// </summary>
    protected ReadDataFromAdapter CreateReader() => new(Axis, Axis.GetMotor(), Axis.GetConverter());

    /// <summary>
    /// The rotary load and the portfolio and dimensioning settings of a geared motor, adapter geared motor or drive system.
    /// </summary>
    protected (LoadRelatedData LoadRelatedData, PortfolioAndDimSpecSettings Settings) GetGearedLoadAndSettings(ReadDataFromAdapter reader)
    {
        var gearedSpecifications = reader.RetrieveGearedDimensioningSpecifications();
        return (new LoadRelatedData(LoadDataProviderFactory.Create(Axis.Id)),
            new PortfolioAndDimSpecSettings(reader.RetrieveMotorPortfolioSettings(), gearedSpecifications?.MotorDimSpecs,
                gearedSpecifications?.GearedSpecificDimSpecs, ServiceInputFactoryBase.GetDataToDetermineMotorVoltages(Axis)));
    }

    /// <summary>
    /// Messages of the validation service go to the broker log.
    /// </summary>
    protected void LogServiceMessage(string message) => Logging?.GetLogger("Broker")?.Warning(message);

    /// <summary>
    /// Takes the calculation result for this broker's TResult type.
    /// </summary>
    public abstract void SetValidationResult(TResult result);

    #endregion

    #region relevant behavior for dependent types

    protected virtual void RegisterEventsOnAxis()
    {
        UnRegisterEventsOnAxis();
        // Without an axis there is no ID to subscribe to, so nothing is registered.
        if (Axis == null) return;
        ChangeObserver?.Register(this, Axis.Id, _axisNotifications);
        ChangeObserver?.Register(this, Axis.Id, _converterExistenceNotification);
        // Load notifications are subscribed together with the axis sets and released with them.
        LoadNotificationHandler.Register();
    }

    protected virtual void UnRegisterEventsOnAxis()
    {
        if (Axis == null) return;
        ChangeObserver?.UnRegister(this, Axis.Id, _axisNotifications);
        ChangeObserver?.UnRegister(this, Axis.Id, _converterExistenceNotification);
        LoadNotificationHandler.UnRegister();
    }


    protected virtual void RegisterEventsOnMotor(IMotor newMotor)
    {
        // The previous motor is released first, so at most one motor ID is subscribed at a time.
        UnRegisterEventsOnMotor();
        if (newMotor == null) return;
        Motor = newMotor;
        ChangeObserver?.Register(this, Motor.Id, _motorNotifications);
    }

    protected void UnRegisterEventsOnMotor()
    {
        if (Motor == null) return;
        // The stored ID is used here as well, so a motor that was swapped out on the axis is still
        // released.
        ChangeObserver?.UnRegister(this, Motor.Id);
        Motor = null;
    }

    protected void OnMotorCreatedOrRemoved()
    {
        UnRegisterRelevantEvents();
        // Unregistering before the relevance check means a motor that stops being relevant keeps
        // no subscriptions except existence.
        if (!IsMotorRelevant()) return;
        RegisterRelevantEvents();
    }

    #endregion

    /// <summary>
    /// Routes IChangeNotifiable.GetType to object.GetType, so the observer gets the concrete
    /// subclass type.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
