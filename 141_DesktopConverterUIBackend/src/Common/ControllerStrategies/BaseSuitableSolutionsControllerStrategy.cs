/*
 * Two abstract bases for strategies that run a suitable-solutions search. The outer base holds
 * search state and progress, raises an event each time either is set, and counts active filter
 * criteria. The converter subclass listens through the change observer to the axis, its current
 * motor and its converter, and turns every notification batch into InputChanged. It remembers the
 * motor ID it subscribed to, so that when the axis reports a motor created, removed or replaced it
 * can drop the old motor subscription and subscribe to the current motor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Backend.Common.ControllerStrategies;

public abstract class BaseSuitableSolutionsControllerStrategy
{
    private SearchServiceState _state;
    private int _progress;
    public event EventHandler StateChanged;
    public event EventHandler ProgressChanged;
    public event EventHandler InputChanged;

    public SearchServiceState State
    {
        get => _state;
        internal set
        {
            _state = value;
            // Fires on every set with no equality check and no state in the args; handlers read
            // State.
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int Progress
    {
        get => _progress;
        private set
        {
            _progress = value;
            // Raised on each set like StateChanged; the value is stored as given with no range
            // check.
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void SetSearchServiceProgress(int progress)
    {
        Progress = progress;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public abstract void RegisterForEvents();
    public abstract void UnregisterFromEvents();

    public abstract ValidationState GetStateOfInputs();


    protected void OnRelevantInputChanged(object sender, EventArgs e)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Each selected value of a selection criterion counts as one, and a range criterion counts as
    /// one if either bound is set; null lists add nothing. Example: selection criteria with 2 and 1
    /// selected values plus one range with only MaxValue give 2 + 1 + 1 = 4, while a range with
    /// both bounds null adds 0.
    /// </summary>
    protected static int GetActiveFilterCount(IReadOnlyList<SelectionFilterCriteria> selectionFilterCriterias, IReadOnlyList<RangeFilterCriteria> rangeFilterCriterias)
    {
        int numberOfActiveFilterCriterias = 0;

        if (selectionFilterCriterias != null)
        {
            foreach (SelectionFilterCriteria selectionFilterCriteria in selectionFilterCriterias)
            {
                numberOfActiveFilterCriterias += selectionFilterCriteria.SelectedValues.Count;
            }
        }

        if (rangeFilterCriterias != null)
        {
            foreach (RangeFilterCriteria rangeFilterCriteria in rangeFilterCriterias)
            {
                if (rangeFilterCriteria.MinValue != null || rangeFilterCriteria.MaxValue != null)
                {
                    numberOfActiveFilterCriterias++;
                }
            }
        }

        return numberOfActiveFilterCriterias;
    }
}

public abstract class ConverterBaseSuitableSolutionsControllerStrategy : BaseSuitableSolutionsControllerStrategy,
                                                                         IChangeNotifiable
{
    /// <summary>
    /// Axis-level notifications, subscribed on the axis ID alongside motor creation, removal and
    /// replacement.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications =
    [
        (int)AxisNotifications.InverterIdChanged,
        (int)AxisNotifications.LineReactorIdChanged
    ];

    private readonly HashSet<int> _converterNotifications =
    [
        (int)ConverterNotifications.UserSelectionUpdated,
        (int)ConverterNotifications.ProductChanged,
        (int)ConverterNotifications.ProductRegenerated
    ];

    private readonly HashSet<int> _motorCreatedOrRemovedNotifications =
    [
        (int)AxisNotifications.MotorCreated,
        (int)AxisNotifications.MotorRemoved,
        (int)AxisNotifications.MotorReplaced
    ];

    /// <summary>
    /// Registered on the motor ID; unlike the selected-basetype strategy,
    /// HardwareEditorSettingsChanged is not in this set.
    /// </summary>
    private readonly HashSet<int> _motorNotifications =
    [
        (int)MotorNotifications.NumberOfPowerModulesChanged,
        (int)MotorNotifications.MotorConnectionChanged,
        (int)MotorNotifications.RatedPowerBrakingChanged
    ];

    /// <summary>
    /// Motor ID currently subscribed to, or null; lets UnRegisterMotorNotifications reach the old
    /// motor after the axis has switched motors.
    /// </summary>
    private string _motorId;

    protected ConverterBaseSuitableSolutionsControllerStrategy(IChangeObserver changeObserver,
                                                               IReadOnlyAxis readOnlyAxis,
                                                               IAxisDataForConvertersFactory axisDataForConvertersFactory,
                                                               IDimensioningSpecificationsFactory dimensioningSpecificationsFactory)
    {
        ChangeObserver = changeObserver;
        ReadOnlyAxis = readOnlyAxis;
        AxisDataForConvertersFactory = axisDataForConvertersFactory;
        DimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
    }

    protected IChangeObserver ChangeObserver { get; }
    protected IReadOnlyConverter ReadOnlyConverter { get; set; }
    protected IReadOnlyAxis ReadOnlyAxis { get; }
    protected IAxisDataForConvertersFactory AxisDataForConvertersFactory { get; }
    protected IDimensioningSpecificationsFactory DimensioningSpecificationsFactory { get; }

    public override ValidationState GetStateOfInputs()
    {
        ValidationState stateOfInputs = ValidationState.InputMissing;

        // A blank or whitespace motor ID leaves the result at InputMissing.
        if (!string.IsNullOrWhiteSpace(ReadOnlyAxis.GetMotorId()))
        {
            stateOfInputs = ReadOnlyAxis.GetValidateMotorValidationState();
        }

        return stateOfInputs;
    }

    public override void RegisterForEvents()
    {
        // Axis subscriptions come first, then motor, then converter; the motor and converter steps
        // are skipped when the motor ID is blank or the axis has no converter.
        ChangeObserver.Register(this, ReadOnlyAxis.Id, _portfolioNotifications);
        ChangeObserver.Register(this, ReadOnlyAxis.Id, _motorCreatedOrRemovedNotifications);
        RegisterMotorNotifications(ReadOnlyAxis.GetMotorId());
        // ReadOnlyConverter is read only here, so a converter the axis gets later is picked up
        // only by registering again.
        ReadOnlyConverter = ReadOnlyAxis.GetConverter();
        if (ReadOnlyConverter != null)
        {
            ChangeObserver.Register(this, ReadOnlyConverter.Id, _converterNotifications);
        }
    }

    public override void UnregisterFromEvents()
    {
        ChangeObserver.UnRegisterAll(this);
    }

    public virtual void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Motor re-subscription happens before InputChanged, and InputChanged fires for every
        // batch, including one that holds only converter or motor changes.
        HandleMotorCreationOrRemoval(notifications);
        OnRelevantInputChanged(this, EventArgs.Empty);
    }

    private void RegisterMotorNotifications(string motorId)
    {
        // A blank ID leaves _motorId unchanged, so nothing is recorded for later removal.
        if (string.IsNullOrWhiteSpace(motorId))
            return;

        _motorId = motorId;
        ChangeObserver.Register(this, motorId, _motorNotifications);
    }

    private void UnRegisterMotorNotifications()
    {
        if (string.IsNullOrWhiteSpace(_motorId))
            return;

        ChangeObserver.UnRegister(this, _motorId);
        // Cleared so that a second call does nothing.
        _motorId = null;
    }

    private void HandleMotorCreationOrRemoval(IEnumerable<OccurredNotifications> notifications)
    {
        // Only the axis' own entry matters here; entries for other objects in the batch are
        // ignored.
        OccurredNotifications changedNotifications = notifications.FirstOrDefault(x => x.ObjectId == ReadOnlyAxis.Id);
        // Returns unless that entry contains MotorCreated, MotorRemoved or MotorReplaced.
        if (changedNotifications == null || !changedNotifications.GetNotificationIds().Intersect(_motorCreatedOrRemovedNotifications).Any())
        {
            return;
        }

        UnRegisterMotorNotifications();

        // Always re-register notifications
        RegisterMotorNotifications(ReadOnlyAxis.GetMotorId());
    }

    Type IChangeNotifiable.GetType()
    {
        // Inside the explicit implementation this call binds to object.GetType, so it returns the
        // concrete subclass type instead of recursing.
        return GetType();
    }
}
