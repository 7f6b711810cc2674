/*
 * Base controller strategy that tracks an axis and the motor, converter, load and load cycle
 * currently attached to it, registering with a change observer for a fixed set of notification ids
 * on each of those objects. RegisterForEvents walks the axis to find each object, and each
 * per-object Register method first drops the previous registration, so at most one object of each
 * kind is watched. Notify looks only at notifications raised on the axis itself, re-registering
 * when the motor, converter or load is swapped, and then raises InputChanged. A search service
 * pushes results and states in through the SetSearchService methods, which raise ResultChanged and
 * StateChanged, while subclasses supply the input data and a fallback result.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using IReadOnlyLoad4Dimensioning = Shared.Load.Infrastructure.Adapter.Interfaces.IReadOnlyLoad4Dimensioning;

namespace Desktop.Motor.UI.Backend.Common;

public abstract class AbstractSelectedBaseTypeControllerStrategy<TDetailsInput, TDetailsResult> : IControllerStrategy<TDetailsInput, TDetailsResult>, IChangeNotifiable
{
    /// <summary>
    /// Shared by every Register and UnRegister call below; this instance is always the registered
    /// listener.
    /// </summary>
    protected readonly IChangeObserver ChangeObserver;
    protected TDetailsResult _result;
    private SearchServiceState _state;
    public abstract bool IsProductAvailableInDatabase { get; }
    public abstract bool IsDataIdAvailableOnResult { get; }
    protected IAxis Axis { get; }
    protected IReadOnlyMotor ReadOnlyMotor { get; set; }
    protected IReadOnlyConverter ReadOnlyConverter { get; private set; }
    protected IReadOnlyLoadCycle ReadOnlyLoadCycle { get; private set; }
    protected IReadOnlyLoad4Dimensioning ReadOnlyLoad4Dimensioning { get; private set; }
    protected IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }

    public TDetailsResult Result
    {
        get => _result;
        // Stores the value, then swaps any non-null result for CreateAlternativeResult when the
        // product is not in the database, so subscribers see the replacement rather than the
        // search result.
        private set
        {
            _result = value;
            if (_result != null && !IsProductAvailableInDatabase)
            {
                _result = CreateAlternativeResult();
            }

            // Raised for every assignment, including null results.
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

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
    /// Protected so subclasses can read or extend the ids watched on the motor.
    /// </summary>
    protected readonly HashSet<int> MotorNotificationSet =
    [
        30009
    ];

    private readonly HashSet<int> _axisNotifications =
    [
        20001,
        20002,
        20005,
        20014,
        20017,
        20018,
        60000,
        20114,
        20113,
        20120
    ];

    private readonly HashSet<int> _converterNotifications =
    [
        40003,
        40005
    ];

    private readonly HashSet<int> _loadNotifications =
    [
        60120
    ];

    private readonly HashSet<int> _loadCycleNotifications =
    [
        60200
    ];

    /// <summary>
    /// These ids are registered against the axis id, alongside the axis notification set.
    /// </summary>
    private readonly HashSet<int> _loadDistributionNotifications =
    [
        60600,
        60602,
        60601,
        60603,
        60604,
        60605,
        60606,
        60607
    ];

    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    protected AbstractSelectedBaseTypeControllerStrategy(IAxis axis, IChangeObserver changeObserver, IConfigurationResultsProviderFactory configResultsProviderFactory)
    {
        Axis = axis;
        ChangeObserver = changeObserver;
        ConfigResultsProviderFactory = configResultsProviderFactory;
    }

    /// <summary>
    /// Inputs are never reported as invalid by this base class.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Valid;
    }

    public virtual void RegisterForAxisEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);
    }

    public void RegisterForEvents()
    {
        // With no axis nothing is registered, because every later lookup goes through Axis?.
        if (Axis != null)
        {
            RegisterForAxisEvents();
            RegisterForLoadDistributionEvents();
        }

        var loadOnDimensioning = Axis?.GetLoadAdapter().Load4Dimensioning;

        if (loadOnDimensioning != null)
        {
            RegisterForLoadEvents(loadOnDimensioning);
        }

        var axisMotor = Axis?.GetMotor();

        if (axisMotor != null)
        {
            RegisterForMotorEvents(axisMotor);
        }

        var axisConverter = Axis?.GetConverter();

        if (axisConverter != null)
        {
            RegisterForConverterEvents(axisConverter);
        }

        // Any missing link in the adapter, group or cycle chain leaves the load cycle
        // unregistered.
        var loadCycle = Axis?.GetLoadAdapter()?.GetLoadGroup()?.GetLoadCycle();

        if (loadCycle != null)
        {
            RegisterForLoadCycleEvents(loadCycle);
        }
    }

    public virtual void UnRegisterForAxisEvents()
    {
        // Removes only the registration under the axis id; UnregisterFromEvents removes all of
        // them.
        ChangeObserver.UnRegister(this, Axis.Id);
    }

    protected void RegisterForLoadDistributionEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _loadDistributionNotifications);

        // The load cycle is added here only if one is already tracked in ReadOnlyLoadCycle.
        if (ReadOnlyLoadCycle != null)
        {
            ChangeObserver.Register(this, ReadOnlyLoadCycle.Id, _loadCycleNotifications);
        }
    }

    protected void UnRegisterFromLoadDistributionEvents()
    {
    }

    /// <summary>
    /// Explicit interface member that returns the runtime type, such as the concrete subclass.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }

    public void UnregisterFromEvents()
    {
        // The tracked motor, converter, load and load cycle properties keep their values after
        // this.
        ChangeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// Progress reports are ignored.
    /// </summary>
    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(TDetailsResult result)
    {
        Result = result;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the container whose ObjectId equals the axis id is handled; notifications on other
        // objects skip re-registration but still raise InputChanged.
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Ids 20001 or 20002 re-register the motor, 20005, 20017 or 20018 the converter, and 60000
        // the load; one container can trigger several of these.
        if (occurredNotifications.GetNotificationIds().Contains(20001) || occurredNotifications.GetNotificationIds().Contains(20002))
        {
            OnMotorCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(20005) || occurredNotifications.GetNotificationIds().Contains(20017)
            || occurredNotifications.GetNotificationIds().Contains(20018))
        {
            OnConverterCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(60000))
        {
            OnLoadCreatedOrRemoved();
        }
    }

    protected void OnRelevantInputChanged(object sender, EventArgs e)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public virtual void DeleteSelectedBaseType()
    {
        Axis.DeleteSelectedMotor();
    }

    public (bool, bool) GetStateDetails()
    {
        bool warning, error;
        // Warning is always false; error is true only for ServiceFailed, so ServiceFailed gives
        // (false, true) and every other state gives (false, false).
        switch (State)
        {
            case SearchServiceState.ServiceFailed:
                warning = false;
                error = true;
                break;
            default:
                warning = false;
                error = false;
                break;
        }

        return (warning, error);
    }

    protected void OnMotorCreatedOrRemoved()
    {
        // Re-reads the axis motor, so a removed motor clears ReadOnlyMotor and a new one replaces
        // it.
        RegisterForMotorEvents(Axis.GetMotor());
    }

    protected virtual void RegisterForMotorEvents(IMotor motor)
    {
        // Dropping the old registration first keeps at most one motor watched; a null motor leaves
        // ReadOnlyMotor null.
        UnRegisterFromMotorEvents();

        if (motor != null)
        {
            ReadOnlyMotor = motor;
            ChangeObserver?.Register(this, ReadOnlyMotor.Id, MotorNotificationSet);
        }
    }

    protected virtual void UnRegisterFromMotorEvents()
    {
        if (ReadOnlyMotor != null)
        {
            ChangeObserver?.UnRegister(this, ReadOnlyMotor.Id);
            ReadOnlyMotor = null;
        }
    }

    protected void OnConverterCreatedOrRemoved()
    {
        RegisterForConverterEvents(Axis.GetConverter());
    }

    /// <summary>
    /// Same replace-then-register pattern as the motor, for the converter notification ids.
    /// </summary>
    private void RegisterForConverterEvents(IReadOnlyConverter readOnlyConverter)
    {
        UnRegisterFromConverterEvents();

        if (readOnlyConverter == null)
        {
            return;
        }

        ReadOnlyConverter = readOnlyConverter;
        ChangeObserver?.Register(this, ReadOnlyConverter.Id, _converterNotifications);
    }

    private void UnRegisterFromConverterEvents()
    {
        if (ReadOnlyConverter == null)
        {
            return;
        }

        ChangeObserver?.UnRegister(this, ReadOnlyConverter.Id);
        ReadOnlyConverter = null;
    }

    protected void OnLoadCreatedOrRemoved()
    {
        RegisterForLoadEvents(Axis.GetLoadAdapter().Load4Dimensioning);
    }

    /// <summary>
    /// Event-handler form of the load refresh that also raises InputChanged.
    /// </summary>
    protected void OnLoadCreatedOrRemoved(object sender, ObjectExistenceEventArgs args)
    {
        RegisterForLoadEvents(Axis.GetLoadAdapter().Load4Dimensioning);
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void RegisterForLoadEvents(IReadOnlyLoad4Dimensioning readOnlyLoad4Dimensioning)
    {
        // The previous load's registration is removed even when the new load is null.
        UnRegisterFromLoadEvents();

        if (readOnlyLoad4Dimensioning != null)
        {
            ReadOnlyLoad4Dimensioning = readOnlyLoad4Dimensioning;
            ChangeObserver?.Register(this, ReadOnlyLoad4Dimensioning.Id, _loadNotifications);
        }
    }

    private void UnRegisterFromLoadEvents()
    {
        if (ReadOnlyLoad4Dimensioning != null)
        {
            ChangeObserver.UnRegister(this, ReadOnlyLoad4Dimensioning.Id);
            ReadOnlyLoad4Dimensioning = null;
        }
    }

    private void RegisterForLoadCycleEvents(IReadOnlyLoadCycle readOnlyLoadCycle)
    {
        // Replaces any tracked load cycle, registering the cycle notification ids only for a
        // non-null cycle.
        UnRegisterFromLoadCycleEvents();

        if (readOnlyLoadCycle != null)
        {
            ReadOnlyLoadCycle = readOnlyLoadCycle;
            ChangeObserver?.Register(this, ReadOnlyLoadCycle.Id, _loadCycleNotifications);
        }
    }

    private void UnRegisterFromLoadCycleEvents()
    {
        if (ReadOnlyLoadCycle != null)
        {
            ChangeObserver.UnRegister(this, ReadOnlyLoadCycle.Id);
            ReadOnlyLoadCycle = null;
        }
    }

    /// <summary>
    /// Called by the Result setter when the product is not available in the database.
    /// </summary>
    protected abstract TDetailsResult CreateAlternativeResult();
    public abstract TDetailsInput GetInputData();
}
