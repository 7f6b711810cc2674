/*
 * Keeps a details strategy subscribed, through a change observer, to its own axis, that axis's
 * motor, converter and load, and to the other gantry axis and other main/sub axis together with
 * their motors. RegisterForEvents sets up all subscriptions once. Afterwards Notify reacts to the
 * own axis's IDs by re-pointing the motor, converter or load subscription, then calls the derived
 * NotifyInputChanged. Each tracked object of the own axis sits in one field, and its Register
 * method drops the previous subscription before adding the new one. Derived classes supply the
 * load distribution subscription and the reaction to changed input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Common;

/// <summary>
/// Base details controller strategy for an axis without the need of adding a motor.
/// Mainly, it regards it's own Axis, it's Converter and its Motor.
/// </summary>
public abstract class DetailsControllerStrategyBase : IChangeNotifiable
{
    /// <summary>
    /// Set and cleared only by the private Register/UnRegister helpers; a direct write from a
    /// derived class would make the next UnRegister call use that object's Id instead of the
    /// subscribed one.
    /// </summary>
    protected IReadOnlyMotor                   ReadOnlyMotor;
    protected IReadOnlyConverter               ReadOnlyConverter;
    protected IReadOnlyLoad4Dimensioning      ReadOnlyLoad4Dimensioning;

    /// <summary>
    /// Stored from the constructor, like ConsiderOptions, for derived classes; this base never
    /// reads either.
    /// </summary>
    protected bool UseSelectedBaseTypeFromPersistence;

    protected abstract void RegisterForLoadDistributionEvents();
    protected abstract void UnRegisterFromLoadDistributionEvents();

    /// <summary>
    /// Must notify various artifacts that an input has changed
    /// </summary>
    protected abstract void NotifyInputChanged();

    // Notifications to observe
    private readonly HashSet<int> _motorNotifications = [30009];
    /// <summary>
    /// Handed to Register with ReadOnlyAxis.Id; only 20001, 20002, 20005, 20017, 20018 and 60000
    /// are acted on in HandleAxisChanges, the others only lead to NotifyInputChanged.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = [20001, 20002, 20005, 20014, 20017, 20018, 60000, 20114, 20113, 20120, 50001];
    private readonly HashSet<int> _converterNotifications = [40003, 40005];
    private readonly HashSet<int> _loadNotifications = [60120];
    protected IReadOnlyAxis ReadOnlyAxis { get; }
    protected IChangeObserver ChangeObserver { get; }
    public bool ConsiderOptions { get; set; }

    protected DetailsControllerStrategyBase(IReadOnlyAxis readOnlyAxis, IChangeObserver changeObserver,
                                            bool considerOptions, bool useSelectedBaseTypeFromPersistence)
    {
        ReadOnlyAxis = readOnlyAxis;
        ChangeObserver = changeObserver;
        ConsiderOptions = considerOptions;
        UseSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
    }

    /// <summary>
    /// ReadOnlyAxis is dereferenced without a check, so it must be non-null. The derived
    /// RegisterForLoadDistributionEvents runs right after the own axis registration, before load,
    /// motor and converter.
    /// </summary>
    public void RegisterForEvents()
    {
        // Register for own Axis events
        ChangeObserver.Register(this, ReadOnlyAxis.Id, _axisNotifications);
        RegisterForLoadDistributionEvents();

        // Register for own Load events
        var readOnlyLoad4Dimensioning = ReadOnlyAxis.GetLoadAdapter().Load4Dimensioning;
        if (readOnlyLoad4Dimensioning is not null)
        {
            RegisterForLoadEvents(readOnlyLoad4Dimensioning);
        }

        // Register for own motor events
        var readOnlyMotor = ReadOnlyAxis.GetMotor();
        if (readOnlyMotor is not null)
        {
            RegisterForMotorEvents(readOnlyMotor);
        }

        // Register for other Axis
        var otherAxis = ReadOnlyAxis.GetOtherGantryAxis();
        // The other axes are watched only for ID 20001 and their motors only for 30004; these
        // registrations are made once here and are not renewed when those axes change their motor.
        if (otherAxis is not null)
        {
            ChangeObserver.Register(this, otherAxis.Id, [20001]);
        }
        var otherSubAxis = ReadOnlyAxis.GetOtherMainSubAxis();
        if (otherSubAxis is not null)
        {
            ChangeObserver.Register(this, otherSubAxis.Id, [20001]);
        }
        // Register for other motor
        var otherMotor = otherAxis?.GetMotor();
        if (otherMotor is not null)
        {
            ChangeObserver.Register(this, otherMotor.Id, [30004]);
        }
        var otherMotorSub = otherSubAxis?.GetMotor();
        if (otherMotorSub is not null)
        {
            ChangeObserver.Register(this, otherMotorSub.Id, [30004]);
        }

        // Register for own converter events
        var readOnlyConverter = ReadOnlyAxis.GetConverter();
        if (readOnlyConverter is not null)
        {
            RegisterForConverterEvents(readOnlyConverter);
        }
    }

    /// <summary>
    /// Also removes the other-axis and other-motor registrations, which have no separate UnRegister
    /// path; the tracked fields keep their last values.
    /// </summary>
    public void UnregisterFromEvents()
    {
        ChangeObserver.UnRegisterAll(this);
    }

    private void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(ReadOnlyAxis.GetMotor());
    }

    /// <summary>
    /// Drops the current motor subscription first, so a replaced motor is unregistered by its old
    /// Id; a null motor leaves ReadOnlyMotor null and no motor observed.
    /// </summary>
    private void RegisterForMotorEvents(IReadOnlyMotor readOnlyMotor)
    {
        UnRegisterFromMotorEvents();
        if (readOnlyMotor is null)
        {
            return;
        }
        ReadOnlyMotor = readOnlyMotor;
        ChangeObserver.Register(this, ReadOnlyMotor.Id, _motorNotifications);
    }

    private void UnRegisterFromMotorEvents()
    {
        if (ReadOnlyMotor is null)
        {
            return;
        }
        ChangeObserver.UnRegister(this, ReadOnlyMotor.Id);
        ReadOnlyMotor = null;
    }

    private void OnConverterCreatedOrRemoved()
    {
        RegisterForConverterEvents(ReadOnlyAxis.GetConverter());
    }

    private void RegisterForConverterEvents(IReadOnlyConverter readOnlyConverter)
    {
        UnRegisterFromConverterEvents();
        if (readOnlyConverter is null)
        {
            return;
        }
        ReadOnlyConverter= readOnlyConverter;
        ChangeObserver.Register(this, ReadOnlyConverter.Id, _converterNotifications);
    }

    private void UnRegisterFromConverterEvents()
    {
        if (ReadOnlyConverter is null)
        {
            return;
        }
        ChangeObserver.UnRegister(this, ReadOnlyConverter.Id);
        ReadOnlyConverter = null;
    }

    private void OnLoadCreatedOrRemoved()
    {
        // RegisterForLoadEvents unregisters the previous load itself; GetLoadAdapter() must not
        // return null.
        RegisterForLoadEvents(ReadOnlyAxis.GetLoadAdapter().Load4Dimensioning);
    }

    /// <summary>
    /// Registers for load events
    /// </summary>
    private void RegisterForLoadEvents(IReadOnlyLoad4Dimensioning readOnlyLoad4Dimensioning)
    {
        UnRegisterFromLoadEvents();
        if (readOnlyLoad4Dimensioning is null)
        {
            return;
        }

        ReadOnlyLoad4Dimensioning = readOnlyLoad4Dimensioning;
        ChangeObserver.Register(this, ReadOnlyLoad4Dimensioning.Id, _loadNotifications);
    }

    /// <summary>
    /// Unregister from load events
    /// </summary>
    private void UnRegisterFromLoadEvents()
    {
        if (ReadOnlyLoad4Dimensioning is null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, ReadOnlyLoad4Dimensioning.Id);
        ReadOnlyLoad4Dimensioning = null;
    }

    /// <summary>
    /// Has the EventHandler signature so derived classes can attach it to input events and route
    /// them into NotifyInputChanged.
    /// </summary>
    protected void OnRelevantInputChanged(object sender, EventArgs e)
    {
        NotifyInputChanged();
    }

    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Valid;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the own axis container is inspected, so notifications from the other axes or other
        // motors go straight to NotifyInputChanged without any re-registration.
        var axisNotifications = notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId.Equals(ReadOnlyAxis.Id));
        HandleAxisChanges(axisNotifications);
        NotifyInputChanged();
    }

    /// <summary>
    /// Handles changes for axis
    /// </summary>
    protected virtual void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications is null)
        {
            return;
        }
        // Motor, converter and load checks run independently; a batch with 20005 and 60000
        // re-registers the converter and then the load.
        if (occurredNotifications.GetNotificationIds().Contains(20001) || occurredNotifications.GetNotificationIds().Contains(20002))
        {
            OnMotorCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(20005) ||
            occurredNotifications.GetNotificationIds().Contains(20017) ||
            occurredNotifications.GetNotificationIds().Contains(20018))
        {
            OnConverterCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(60000))
        {
            OnLoadCreatedOrRemoved();
        }
    }

    /// <summary>
    /// Explicit interface implementation forwarding to object.GetType, so the observer sees the
    /// concrete derived strategy type.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
