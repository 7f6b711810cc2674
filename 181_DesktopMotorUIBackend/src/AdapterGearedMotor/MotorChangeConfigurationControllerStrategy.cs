/*
 * Supplies the input for a change-configuration search on an axis's motor and takes back the
 * search state and result, raising an event for each so listeners can react. The motor is read
 * from the axis when events are registered, and read again whenever the change observer reports
 * notification 20001 for this axis id. A caller first passes the affected option and its new value
 * to the two-argument StartCalc, which raises InputChanged. GetStateOfInputs then reports whether
 * the motor, the option and, for rendered options, the value are present, and GetInputData packs
 * them with the axis's context parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.Infrastructure.Adapter;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor;

public class MotorChangeConfigurationControllerStrategy : Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult>, IChangeNotifiable
{
    /// <summary>
    /// This is the only notification id registered for the axis, and on receipt the motor reference
    /// is re-read from the axis.
    /// </summary>
    private const int MotorCreatedOrRemovedNotification = 20001;

    protected readonly IAxis Axis;
    private readonly CultureInfo _culture;
    protected Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor Motor;
    private ChangeConfigurationResult _result;
    private readonly IChangeObserver _changeObserver;
    private SearchServiceState _state;
    internal IOption Option;
    internal IOptionValue OptionValue;

    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public ChangeConfigurationResult Result
    {
        get => _result;
        protected set
        {
            _result = value;
            // The event carries the current Option, so StartCalc must have stored the option
            // before the result arrives, or listeners get the previous option or null.
            ResultChanged?.Invoke(this, new AffectedOptionEventArgs(Option));
        }
    }

    public void StartCalc(params object[] args)
    {
        // Callers must use the two-argument StartCalc, which records the option and value.
        throw new NotSupportedException();
    }

    public SearchServiceState State
    {
        get => _state;
        set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private readonly HashSet<int> _axisNotifications = new HashSet<int> { MotorCreatedOrRemovedNotification };

    public MotorChangeConfigurationControllerStrategy(IAxis axis, IChangeObserver changeObserver, CultureInfo culture)
    {
        Axis = axis;
        _culture = culture;
        _changeObserver = changeObserver;
    }

    public virtual void RegisterForEvents()
    {
        // The observer registration is keyed by the axis id, and the motor is captured right after
        // it so input checks can succeed straight away.
        _changeObserver.Register(this, Axis.Id, _axisNotifications);
        RegisterForMotorEvents(Axis.GetMotor());
    }

    public virtual void UnregisterFromEvents()
    {
        // The motor is cleared before the null check on Axis, so unregistering always drops the
        // motor reference.
        UnRegisterFromMotorEvents();
        if (Axis == null)
        {
            return;
        }
        _changeObserver.UnRegister(this, Axis.Id);
    }

    private void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(Axis.GetMotor());
    }

    private void RegisterForMotorEvents(Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor motor)
    {
        // The old motor is cleared first and only a non-null motor is stored, so after a motor is
        // removed Motor stays null and inputs report InputMissing.
        UnRegisterFromMotorEvents();

        if (motor!=null)
        {
            Motor = motor;
        }
    }

    private void UnRegisterFromMotorEvents()
    {
        Motor = null;
    }

    public ChangeConfigurationInput GetInputData()
    {
        // The order numbers are null when there is no motor; they are passed on as they are.
        var orderNumbers = Motor?.GetOrderNumbersForConfiguration();
        var curContextParams = Axis.GetMotorConfigContextParameters4AdapterGearedMotor();
        // With no motor the drive-train flag falls back to false before it is added to the context
        // parameters.
        var isDriveTrain = Motor?.IsDriveTrain() ?? false;
        curContextParams.Add(ConfigContextList.IsDriveTrain, isDriveTrain);
        var configInput = new ChangeConfigurationInput(new ConfigContext(curContextParams), orderNumbers, _culture, Option, OptionValue);
        return configInput;
    }
    public ValidationState GetStateOfInputs()
    {
        // An option whose RenderType is None needs no value: with a motor, such an option and a
        // null OptionValue the result is Valid, but any other render type with a null value gives
        // InputMissing.
        if (Motor == null || 
            Option == null || 
            (Option.RenderType != RenderTypes.None && OptionValue == null))
        {
            return ValidationState.InputMissing;
        }
        return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public virtual void SetSearchServiceResult(ChangeConfigurationResult result)
    {
        Result = result;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the first notification container whose ObjectId equals this axis id is handled;
        // FirstOrDefault yields null when none match, and HandleAxisChanges then returns at once.
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
    }

    private void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        var notificationIds = occurredNotifications.GetNotificationIds();
        if (notificationIds.Contains(MotorCreatedOrRemovedNotification))
        {
            OnMotorCreatedOrRemoved();
        }
    }

    public void StartCalc(IOption affectedOption, IOptionValue changedOption)
    {
        // Both values are stored before InputChanged is raised, so handlers that call GetInputData
        // see the new option and value.
        Option = affectedOption;
        OptionValue = changedOption;

        InputChanged?.Invoke(this, EventArgs.Empty);
    }
    Type IChangeNotifiable.GetType()
    {
        // The explicit interface member returns the runtime type of this instance.
        return GetType();
    }
}
