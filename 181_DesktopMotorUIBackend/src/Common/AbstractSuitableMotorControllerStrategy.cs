/*
 * Keeps a search strategy's view of one axis and its current motor, converter and load in step
 * with a change observer, and republishes search progress, state, result and active filter count
 * as events. RegisterForEvents subscribes this object to fixed notification ID sets on the axis,
 * the load, the motor and the converter. The observer then calls Notify, where axis notifications
 * re-point the motor, converter or load subscription before InputChanged is raised. Each object
 * type is tracked through one property, and its Register method drops the old subscription before
 * adding the new one, so at most one motor, one converter and one load are observed at a time.
 * Derived classes build the search input in GetInputData, and the search service pushes results
 * back through the SetSearchService methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Common;

/// <summary>
/// TInput is what GetInputData builds for a search and TResult is what SetSearchServiceResult
/// stores; neither type parameter is constrained.
/// </summary>
public abstract class AbstractSuitableMotorControllerStrategy<TInput, TResult> : IControllerStrategy<TInput, TResult>, IChangeNotifiable
{
    private SearchServiceState _state;
    private int                _progress;
    private int                _activeFilterCount;
    private TResult            _result;

    public abstract TInput GetInputData();
    public event EventHandler StateChanged;
    public event EventHandler ProgressChanged;
    public event EventHandler ResultChanged;
    public event EventHandler ActiveFilterCountChanged;
    public event EventHandler InputChanged;

    private void InvokeResultChanged()
    {
        ResultChanged?.Invoke(this, EventArgs.Empty);
    }

    protected IAxis                  Axis               { get; }
    protected IChangeObserver        ChangeObserver     { get; }
    protected IMotor                 Motor              { get; set; }
    protected IReadOnlyConverter     ReadOnlyConverter  { get; private set; }
    protected IReadOnlyLoad4Dimensioning ReadOnlyLoad4Dimensioning { get; set; }

    // Notifications to observe
    protected readonly HashSet<int> MotorNotifications = [30003, 30002, 30001];
    /// <summary>
    /// Each set is handed to ChangeObserver.Register with the Id of the matching object. Of the
    /// axis IDs, only 20001, 20002, 20005, 20017, 20018 and 60000 are acted on in
    /// HandleAxisChanges; the rest only lead to InputChanged.
    /// </summary>
    private readonly HashSet<int>   _axisNotifications = [20001, 20002, 20005, 20014, 20017, 20018, 60000, 20114, 20113, 50001];
    private readonly HashSet<int>   _converterNotifications = [40003];
    private readonly HashSet<int>   _loadNotifications = [60120];
    private readonly HashSet<int>   _loadDistributionNotifications = [60600, 60601, 60602, 60603, 60604, 60605, 60606, 60607];

    protected AbstractSuitableMotorControllerStrategy(IAxis axis, IChangeObserver changeObserver)
    {
        ChangeObserver = changeObserver;
        Axis = axis;
    }

    public TResult Result
    {
        get => _result;
        private set
        {
            _result = value;
            InvokeResultChanged();
        }
    }

    public SearchServiceState State
    {
        get => _state;
        protected set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int Progress
    {
        get => _progress;
        protected set
        {
            _progress = value;
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int ActiveFilterCount
    {
        get => _activeFilterCount;
        protected set
        {
            // Only a real change raises ActiveFilterCountChanged, whereas State and Progress raise
            // their events on every assignment, even of the same value.
            if (_activeFilterCount != value)
            {
                _activeFilterCount = value;
                ActiveFilterCountChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Returns null and resets ActiveFilterCount to 0 while no motor is tracked; otherwise it reads
    /// the motor's filter settings and refreshes the count, so fetching the settings also keeps
    /// ActiveFilterCount and its event current.
    /// </summary>
    protected ProductFilterSettings GetProductFilterSettings()
    {
        var result = Motor?.GetProductFilterSettings();
        ActiveFilterCount = Motor?.GetProductFilterSettings()?.GetActiveFilterCount() ?? 0;
        return result;
    }

    /// <summary>
    /// Falls back to SortingCriteria.Default while no motor is tracked, e.g. before
    /// RegisterForMotorEvents ran or after the axis lost its motor.
    /// </summary>
    protected SortingCriteria GetSortingCriteria()
    {
        var sortingCriteria = SortingCriteria.Default;
        if (Motor is not null)
        {
            sortingCriteria = Motor.GetBaseTypeListSortingCriteria();
        }

        return sortingCriteria;
    }

    /// <summary>
    /// Called when input for search changed
    /// </summary>
    protected virtual void OnRelevantInputChanged(object sender, EventArgs e)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(Axis.GetMotor());
    }

    /// <summary>
    /// Register for motor events
    /// </summary>
    protected void RegisterForMotorEvents(IMotor motor)
    {
        // Dropping the old subscription first means that swapping motor A for motor B unregisters
        // A's Id before B's is registered; for a null motor the method stops after this and leaves
        // Motor null.
        UnRegisterFromMotorEvents();
        if (motor is null)
        {
            return;
        }

        Motor = motor;
        ChangeObserver.Register(this, Motor.Id, MotorNotifications);
    }

    /// <summary>
    /// Unregister from motor events
    /// </summary>
    protected void UnRegisterFromMotorEvents()
    {
        if (Motor is null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, Motor.Id);
        Motor = null;
    }

    protected virtual void OnConverterCreatedOrRemoved()
    {
        RegisterForConverterEvents(Axis.GetConverter());
    }

    /// <summary>
    /// Registers for converter events
    /// </summary>
    protected virtual void RegisterForConverterEvents(IReadOnlyConverter readOnlyConverter)
    {
        UnRegisterFromConverterEvents();
        if (readOnlyConverter is null)
        {
            return;
        }

        ReadOnlyConverter = readOnlyConverter;
        ChangeObserver.Register(this, ReadOnlyConverter.Id, _converterNotifications);
    }

    /// <summary>
    /// Unregister from converter events
    /// </summary>
    protected virtual void UnRegisterFromConverterEvents()
    {
        if (ReadOnlyConverter is null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, ReadOnlyConverter.Id);
        ReadOnlyConverter = null;
    }

    /// <summary>
    /// Called when a load was created or removed
    /// </summary>
    protected virtual void OnLoadCreatedOrRemoved()
    {
        UnRegisterFromLoadEvents();
        // GetLoadAdapter() is dereferenced directly, so the axis must supply a load adapter; a
        // null Load4Dimensioning just leaves no load observed.
        RegisterForLoadEvents(Axis.GetLoadAdapter().Load4Dimensioning);
    }

    /// <summary>
    /// Registers for load events
    /// </summary>
    protected virtual void RegisterForLoadEvents(IReadOnlyLoad4Dimensioning readOnlyLoad4Dimensioning)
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
    protected virtual void UnRegisterFromLoadEvents()
    {
        if (ReadOnlyLoad4Dimensioning is null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, ReadOnlyLoad4Dimensioning.Id);
        ReadOnlyLoad4Dimensioning = null;
    }

    public void SetSearchServiceResult(TResult result)
    {
        Result = result;
    }
    /// <summary>
    /// Inputs are always reported valid; this base does no checking.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Valid;
    }

    /// <summary>
    /// Without an axis nothing is registered. Otherwise the axis and load distribution IDs come
    /// first, then the load, motor and converter currently attached to the axis.
    /// </summary>
    public void RegisterForEvents()
    {
        if (Axis is null)
        {
            return;
        }

        RegisterForAxisEvents();
        RegisterForLoadEvents(Axis.GetLoadAdapter().Load4Dimensioning);
        RegisterForMotorEvents(Axis.GetMotor());
        RegisterForConverterEvents(Axis.GetConverter());
    }

    /// <summary>
    /// Removes every registration of this object in one call; Motor, ReadOnlyConverter and
    /// ReadOnlyLoad4Dimensioning keep their last values.
    /// </summary>
    public void UnregisterFromEvents()
    {
        ChangeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// Register for relevant axis events
    /// </summary>
    public virtual void RegisterForAxisEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);
        RegisterForLoadDistributionEvents();
    }

    /// <summary>
    /// Unregister from events of Axis
    /// </summary>
    public virtual void UnRegisterForAxisEvents()
    {
        ChangeObserver.UnRegister(this, Axis.Id);
        UnRegisterFromLoadDistributionEvents();
    }

    /// <summary>
    /// Registers a second ID set on the same Axis.Id; being virtual, derived strategies can change
    /// or drop it, and RegisterForAxisEvents calls it right after the axis IDs.
    /// </summary>
    public virtual void RegisterForLoadDistributionEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _loadDistributionNotifications);
    }

    public virtual void UnRegisterFromLoadDistributionEvents()
    {
        ChangeObserver.UnRegister(this, Axis.Id, _loadDistributionNotifications);
    }

    public void SetSearchServiceProgress(int progress)
    {
        Progress = progress;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    /// <summary>
    /// Only the container whose ObjectId equals Axis.Id is passed on, so motor, converter or load
    /// notifications skip HandleAxisChanges but still raise InputChanged once per batch.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        var axisNotifications = notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId.Equals(Axis.Id));
        HandleAxisChanges(axisNotifications);
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Handles changes for axis
    /// </summary>
    protected virtual void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        // A batch without any axis container arrives here as null from FirstOrDefault.
        if (occurredNotifications is null)
        {
            return;
        }
        // The three checks are independent: a batch holding both 20001 and 60000 re-registers the
        // motor and then the load.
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
    System.Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
