/*
 * Drives a two-step drive-system configuration: a motor option change is calculated first, and
 * when it ends with a warning that names a frequency converter, a converter configuration is
 * started with that name. Handlers on both strategies copy their results into MotorConfiguration
 * and ConverterConfiguration and merge their states into one State. Once a converter result
 * arrives, both configurations are saved to the motor held in _motor. Notify from the change
 * observer re-reads the motor when the axis object changes and restarts the motor calculation.
 * Initialize must run before use, and Deinitialize undoes it in reverse order.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Siemens.Sizer.ConfigurationEngineInterface;
using IConfiguration = Siemens.Sizer.ConfigurationEngineInterface.IConfiguration;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.DriveSystem.MotorChangeConfigurationController;

public class DriveSystemMotorChangeConfigurationController : IController, IChangeNotifiable
{
    /// <summary>
    /// This is the only notification id registered for the axis; HandleAxisChanges reacts to it by
    /// re-reading the motor.
    /// </summary>
    private const int AxisInfrastructureObjectChangedNotificationId = 20002;

    private IConfiguration? _motorConfiguration;
    private IConfiguration? _converterConfiguration;
    private SearchServiceState _state;
    /// <summary>
    /// Set only by RegisterForMotorEvents and cleared by UnRegisterFromMotorEvents;
    /// SaveConfigurationResults needs it to be non-null.
    /// </summary>
    private IMotor? _motor;
    private readonly Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver _changeObserver;
    private readonly HashSet<int> _axisNotifications = new () { AxisInfrastructureObjectChangedNotificationId };
    private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> MotorStrategy { get; }
    private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> ConverterStrategy { get; }
    private IAxis? Axis { get; }
    public event EventHandler? MotorConfigurationResultChanged;
    public event EventHandler? ConverterConfigurationResultChanged;
    public event EventHandler? StateChanged;

    #region State machines

    private ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> MotorGetConfigurationStateMachine { get; }
    private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> ConverterGetConfigurationStateMachine { get; }

    #endregion

    public SearchServiceState State
    {
        get => _state;
        set
        {
            // Equal values are dropped, so two failures in a row raise StateChanged only once.
            if (value == _state) return;
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public IConfiguration? MotorConfiguration
    {
        get => _motorConfiguration;
        set
        {
            if (_motorConfiguration == value) return;
            _motorConfiguration = value;
            MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public IConfiguration? ConverterConfiguration
    {
        get => _converterConfiguration;
        set
        {
            if (_converterConfiguration == value) return;
            _converterConfiguration = value;
            ConverterConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public DriveSystemMotorChangeConfigurationController(IAxis? axis,
                                                      IChangeObserver changeObserver,
                                                      Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> motorStrategy,
                                                      Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> converterStrategy,
                                                      ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> motorStateMachine,
                                                      ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> converterStateMachine)
    {
        Axis = axis;
        _changeObserver = changeObserver;
        MotorStrategy = motorStrategy;
        ConverterStrategy = converterStrategy;
        MotorGetConfigurationStateMachine = motorStateMachine;
        ConverterGetConfigurationStateMachine = converterStateMachine;
    }

    /// <summary>
    /// Strategy handlers are attached before the state machines are initialized, so changes raised
    /// during that initialization already reach this controller. Axis must be non-null because
    /// RegisterForEvents dereferences it.
    /// </summary>
    public void Initialize()
    {
        MotorStrategy.ResultChanged += OnMotorContext_ResultChanged;
        ConverterStrategy.ResultChanged += OnConverterContext_ResultChanged;
        MotorStrategy.StateChanged += OnMotorContext_StateChanged;
        ConverterStrategy.StateChanged += OnConverterContext_StateChanged;

        MotorGetConfigurationStateMachine.Initialize();
        ConverterGetConfigurationStateMachine.Initialize();

        RegisterForEvents();
    }

    /// <summary>
    /// Mirrors Initialize in reverse: the state machines stop first, then the handlers are
    /// detached, then the observer registration and the motor reference are dropped.
    /// </summary>
    public void Deinitialize()
    {
        MotorGetConfigurationStateMachine.Deinitialize();
        ConverterGetConfigurationStateMachine.Deinitialize();

        MotorStrategy.ResultChanged -= OnMotorContext_ResultChanged;
        ConverterStrategy.ResultChanged -= OnConverterContext_ResultChanged;
        MotorStrategy.StateChanged -= OnMotorContext_StateChanged;
        ConverterStrategy.StateChanged -= OnConverterContext_StateChanged;

        UnRegisterFromMEvents();
    }

    private void UnRegisterFromMEvents()
    {
        UnRegisterFromMotorEvents();
        _changeObserver.UnRegister(this, Axis!.Id);
    }

    private void RegisterForEvents()
    {
        _changeObserver.Register(this, Axis!.Id, _axisNotifications);
        RegisterForMotorEvents(Axis.GetMotor());
    }

    private void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(Axis!.GetMotor());
    }

    /// <summary>
    /// Clears the previous motor first, so passing null leaves _motor null instead of keeping an
    /// old motor.
    /// </summary>
    private void RegisterForMotorEvents(Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor? motor)
    {
        UnRegisterFromMotorEvents();

        if (motor == null)
        {
            return;
        }

        _motor = motor;
    }

    private void UnRegisterFromMotorEvents()
    {
        _motor = null;
    }

    /// <summary>
    /// Entry point for a selection; the motor strategy receives the option and its value as
    /// StartCalc arguments.
    /// </summary>
    public void RaiseSelectionChanged(IOption option, IOptionValue optionValue)
    {
        MotorStrategy.StartCalc(option, optionValue);
    }

    private void OnMotorContext_StateChanged(object? sender, EventArgs e)
    {
        if (MotorStrategy == null)
        {
            return;
        }

        // A motor result with status Warning and a FrequencyConverter consequence starts the
        // converter calculation. A success without Warning, or a Warning without a usable
        // converter name, sets State to ServiceFailed. Any other motor state, such as Pending, is
        // copied to State.
        switch (MotorStrategy.State)
        {
            case SearchServiceState.ServiceFailed:
                State = SearchServiceState.ServiceFailed;
                break;
            // Case labels are tested in order, so this guarded case must precede the plain
            // ServiceSucceeded case. The ?. chain in the guard also guarantees that Result and
            // Configuration are non-null on the next line.
            case SearchServiceState.ServiceSucceeded when MotorStrategy.Result?.Configuration?.ResultStatus?.State == ResultState.Warning:
            {
                var primaryConsequenceDictionary = MotorStrategy.Result.Configuration.ConfigConsequence.PrimaryConsequenceDictionary;

                var frequencyConverter = string.Empty;
                if (primaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.FrequencyConverter, out var frequencyConverterObj))
                {
                    // "as string" yields null for a non-string entry, which the IsNullOrEmpty
                    // check below treats like a missing converter.
                    frequencyConverter = frequencyConverterObj as string;
                }

                if (!string.IsNullOrEmpty(frequencyConverter))
                {
                    // State is not changed here; it follows from the converter strategy's
                    // StateChanged events in OnConverterContext_StateChanged.
                    ConverterStrategy.StartCalc(frequencyConverter);
                }
                else
                {
                    State = SearchServiceState.ServiceFailed;
                }

                break;
            }
            case SearchServiceState.ServiceSucceeded:
                State = SearchServiceState.ServiceFailed;
                break;
            default:
                State = MotorStrategy.State;
                break;
        }
    }

    private void OnMotorContext_ResultChanged(object? sender, EventArgs e)
    {
        // A null result leaves the previous MotorConfiguration in place.
        if (MotorStrategy?.Result == null)
        {
            return;
        }

        MotorConfiguration = MotorStrategy.Result?.Configuration;
    }

    private void OnConverterContext_StateChanged(object? sender, EventArgs e)
    {
        if (ConverterStrategy == null)
        {
            return;
        }

        // The converter's Pending state is not forwarded, so State keeps the value set on the
        // motor path until the converter reports any other state.
        if (ConverterStrategy.State == SearchServiceState.Pending)
        {
            return;
        }

        State = ConverterStrategy.State;
    }

    private void OnConverterContext_ResultChanged(object? sender, EventArgs e)
    {
        if (ConverterStrategy?.Result == null)
        {
            return;
        }

        // Saving runs on every non-null converter result and pairs it with the MotorConfiguration
        // from the last motor result, which may still be null.
        ConverterConfiguration = ConverterStrategy.Result?.Configuration;

        SaveConfigurationResults();
    }

    private void SaveConfigurationResults()
    {
        // True only for MotorMounted; any other mounting passes false. _motor must have been set
        // by RegisterForMotorEvents.
        var inverterMounting =
            _motor!.GetInverterMountingOfProduct() == Shared.Motor.DomainModel.Enums.InverterMounting.MotorMounted;

        _motor.SaveChangedConfiguration4DriveSystem(inverterMounting, MotorConfiguration, ConverterConfiguration);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Picks the notification container for this axis. The result is null when the batch holds
        // none, which HandleAxisChanges ignores.
        var axisNotifications = notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis!.Id);
        HandleAxisChanges(axisNotifications);

        // Runs after every notification batch, even one with no entry for this axis, and passes no
        // arguments to the strategy.
        MotorStrategy.StartCalc();
    }

    private void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Only the registered axis id triggers the motor refresh; other ids in the container are
        // ignored.
        if (occurredNotifications.GetNotificationIds().Contains(AxisInfrastructureObjectChangedNotificationId))
        {
            OnMotorCreatedOrRemoved();
        }
    }

    /// <summary>
    /// Explicit implementation, so IChangeNotifiable callers get this controller's runtime type
    /// through object.GetType.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
