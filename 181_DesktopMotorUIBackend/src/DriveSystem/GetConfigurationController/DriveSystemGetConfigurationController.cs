/*
 * Reads the motor configuration and then the converter configuration for one axis, as a chain. The
 * motor strategy calculates first. If its result is Ok and names a FrequencyConverter in the
 * primary consequences, that name starts the converter strategy. Both strategies feed State, and
 * the converter's state takes over once it reports. The controller registers with the change
 * observer for the axis and for the axis's current motor. Notify re-registers when the motor
 * changes and always restarts the motor calculation. Results are exposed through
 * MotorConfiguration and ConverterConfiguration.
 */
namespace Desktop.Motor.UI.Backend.DriveSystem.GetConfigurationController;

using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

public class DriveSystemGetConfigurationController(
    IAxis axis,
    IChangeObserver changeObserver,
    Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput, 
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult
    > motorStrategy,
    Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult
    > converterStrategy,
    ControllerStateMachine<
        Shared.Common.ApplicationServices.Commons.IServiceBase<
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult
        >,
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult
    > motorStateMachine,
    ControllerStateMachine<
        Shared.Common.ApplicationServices.Commons.IServiceBase<
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult
        >,
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult
    > converterStateMachine) : IController, IChangeNotifiable
{
    private IAxis Axis { get; } = axis;

    private readonly IChangeObserver _changeObserver = changeObserver;

    private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
        Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>
        MotorStrategy { get; } = motorStrategy;

    private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>
        ConverterStrategy { get; } = converterStrategy;

    public event EventHandler? MotorConfigurationResultChanged;

    public event EventHandler? ConverterConfigurationResultChanged;

    public event EventHandler? StateChanged;

    private ControllerStateMachine<
            Shared.Common.ApplicationServices.Commons.IServiceBase<
                Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
                Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>,
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>
        MotorGetConfigurationStateMachine { get; } = motorStateMachine;

    private ControllerStateMachine<
            Shared.Common.ApplicationServices.Commons.IServiceBase<
                Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
                Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>,
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput,
            Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>
        ConverterGetConfigurationStateMachine { get; } = converterStateMachine;

    // StateChanged fires only when the value actually changes, so identical states reported
    // repeatedly by the strategies raise one event.
    public SearchServiceState State
    {
        get => _state;
        set
        {
            if (value == _state)
            {
                return;
            }

            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public Siemens.Sizer.ConfigurationEngineInterface.IConfiguration MotorConfiguration
    {
        get => _motorConfiguration;
        // The comparison is by reference only. A different object with equal content still raises
        // MotorConfigurationResultChanged, while reassigning the same instance does not.
        set
        {
            // ReSharper disable once MergeIntoPattern
            if (ReferenceEquals(_motorConfiguration, value))
            {
                return;
            }
            _motorConfiguration = value;
            MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public Siemens.Sizer.ConfigurationEngineInterface.IConfiguration ConverterConfiguration
    {
        get => _converterConfiguration;
        // This uses the same reference-only check. Setting null clears the stored configuration
        // and raises the event if one was held.
        set
        {
            // ReSharper disable once MergeIntoPattern
            if (ReferenceEquals(_converterConfiguration, value))
            {
                return;
            }
            _converterConfiguration = value;
            ConverterConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    // Notification IDs registered for the current motor's id. Any notification reaching Notify
    // restarts the motor calculation.
    private readonly HashSet<int> _motorNotifications =
    [
        30002,
        30000,
        30004
    ];

    // Notification IDs registered for the axis id. Only 20002 gets special handling in
    // HandleAxisChanges.
    private readonly HashSet<int> _axisNotifications =
    [
        20002,
        20114
    ];
    
    private Siemens.Sizer.ConfigurationEngineInterface.IConfiguration _motorConfiguration;

    private Siemens.Sizer.ConfigurationEngineInterface.IConfiguration _converterConfiguration;

    private SearchServiceState _state;

    // Holds the motor whose id is registered with the change observer, or null when none is, so
    // that registration can be removed when the axis motor changes.
    private IMotor? _motor;

    public void Initialize()
    {
        // All handlers are attached before RegisterForEvents runs. Its StartCalc call begins the
        // first motor calculation, so the handlers receive that calculation's results and states.
        MotorStrategy.ResultChanged += OnMotorContext_ResultChanged;
        ConverterStrategy.ResultChanged += OnConverterContext_ResultChanged;
        MotorStrategy.StateChanged += OnMotorContext_StateChanged;
        ConverterStrategy.StateChanged += OnConverterContext_StateChanged;
        MotorGetConfigurationStateMachine.Initialize();
        ConverterGetConfigurationStateMachine.Initialize();
        RegisterForEvents();
    }

    public void Deinitialize()
    {
        // Runs in reverse order of Initialize: the state machines stop first, then the handlers
        // detach, and the observer registrations go last.
        MotorGetConfigurationStateMachine.Deinitialize();
        ConverterGetConfigurationStateMachine.Deinitialize();
        MotorStrategy.ResultChanged -= OnMotorContext_ResultChanged;
        ConverterStrategy.ResultChanged -= OnConverterContext_ResultChanged;
        MotorStrategy.StateChanged -= OnMotorContext_StateChanged;
        ConverterStrategy.StateChanged -= OnConverterContext_StateChanged;
        UnRegisterFromEvents();
    }

    /// <summary>
    /// Handle a change in the adapter model on that the instance has been registered.
    /// Recalc the data at the given controllers
    /// </summary>
    /// <param name="notifications">IList of all OccurredNotification Objects</param>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the container for this axis is checked for axis changes. A notification for the
        // motor alone gives null here, yet the motor calculation below still restarts.
        var occurredNotifications = notifications.
                                                  FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id);
        //first handle Axis changes - e.g. Motor is created or removed
        HandleAxisChanges(occurredNotifications);
        MotorStrategy.StartCalc();
    }

    private void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Only 20002 makes the controller read the motor from the axis again. Other axis IDs only
        // lead to the recalculation in Notify.
        if (occurredNotifications.GetNotificationIds().Contains(20002))
        {
            OnMotorCreatedOrRemoved();
        }
    }

    private void UnRegisterFromEvents()
    {
        UnRegisterFromMotorEvents();
        // The motor registration is dropped before the axis registration.
        _changeObserver.UnRegister(this, Axis.Id);
    }

    private void RegisterForEvents()
    {
        _changeObserver.Register(this, Axis.Id, _axisNotifications);
        RegisterForMotorEvents(Axis.GetMotor());
        MotorStrategy.StartCalc();
    }

    private void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(Axis.GetMotor());
    }

    private void RegisterForMotorEvents(IMotor? motor)
    {
        // Removing the old registration first keeps at most one motor registered. With a null
        // motor, none remains.
        UnRegisterFromMotorEvents();

        if (motor == null)
        {
            return;
        }

        _motor = motor;
        _changeObserver.Register(this, _motor.Id, _motorNotifications);
    }

    private void UnRegisterFromMotorEvents()
    {
        if (_motor == null)
        {
            return;
        }

        _changeObserver.UnRegister(this, _motor.Id);
        _motor = null;
    }

    private void OnRelevantInputChanged(object sender, EventArgs e)
    {
        MotorStrategy.StartCalc();
    }

    private void OnMotorContext_StateChanged(object sender, EventArgs e)
    {
        //strategy is not initialized, to avoid null pointer exception at Motor-Strategy
        if (MotorStrategy == null)
        {
            return;
        }

        // Maps the motor strategy's state onto the combined state. Only ServiceSucceeded branches
        // further, because the converter calculation depends on the motor result.
        switch (MotorStrategy.State)
        {
            case SearchServiceState.Initial:
                State = SearchServiceState.Initial;
                break;
            case SearchServiceState.ServiceSucceeded:
                // A null anywhere in this chain counts as not Ok and takes the else branch.
                if (MotorStrategy?.Result?.Configuration?.ResultStatus?.State == ResultState.Ok)
                {
                    var frequencyConverter = string.Empty;
                    if (MotorStrategy.Result.Configuration.ConfigConsequence.PrimaryConsequenceDictionary.TryGetValue(
                            ConfigurationConsequenceList.FrequencyConverter, out var value))
                    {
                        // A value that is not a string becomes null through the as cast, and is
                        // then treated like an empty name.
                        frequencyConverter = value as string;
                    }

                    if (!string.IsNullOrEmpty(frequencyConverter))
                    {
                        // State is not set here; it changes when the converter strategy reports
                        // its own state.
                        ConverterStrategy.StartCalc(frequencyConverter);
                    }
                    else
                    {
                        // A successful motor result that names no converter ends in Initial, not
                        // ServiceSucceeded.
                        State = SearchServiceState.Initial;
                    }
                }
                else
                {
                    // A motor result that is not Ok still counts as finished: the converter
                    // configuration is cleared and State becomes ServiceSucceeded.
                    ConverterConfiguration = null;
                    State = SearchServiceState.ServiceSucceeded;
                }

                break;
            default:
                State = MotorStrategy.State;
                break;
        }
    }

    private void OnMotorContext_ResultChanged(object sender, EventArgs e)
    {
        // A null result keeps the previous motor configuration.
        if (MotorStrategy?.Result != null)
        {
            MotorConfiguration = MotorStrategy.Result?.Configuration;
        }
    }

    private void OnConverterContext_StateChanged(object sender, EventArgs e)
    {
        //strategy is not initialized, to avoid null pointer exception at Motor-Strategy
        if (ConverterStrategy == null)
        {
            return;
        }
        
        //We recognized that the ConverterStrategy changes the state after the MotorStrategy.
        //But The final state after the Configuration should be the state of the ConverterStrategy.
        if (ConverterStrategy.State != SearchServiceState.ServiceFailed)
        {
            // ServiceFailed is never copied here. After a converter failure, State keeps whatever
            // it held before, such as the state derived from the motor.
            State = ConverterStrategy.State;
        }
    }

    private void OnConverterContext_ResultChanged(object sender, EventArgs e)
    {
        if (ConverterStrategy?.Result != null)
        {
            ConverterConfiguration = ConverterStrategy.Result?.Configuration;
        }
    }

    // Explicit IChangeNotifiable member that returns the runtime type through object.GetType.
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
