/*
 * Abstract base for converter controller strategies that hold a single search result and turn
 * change-observer notifications about the axis, its motor and its converter into InputChanged
 * events. RegisterForEvents subscribes on the axis ID, gets the converter from the subclass's
 * GetConverter and subscribes on its ID, then hands the motor ID to the base class for motor
 * notifications. Notify lets the base class handle motor creation or removal first, then raises
 * InputChanged. State is set from outside through SetSearchServiceState, while Result has a
 * protected setter for subclasses; both raise their event on every assignment.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;

namespace Desktop.Converter.UI.Backend.Common.ControllerStrategies;

using MotorNotificationIds = MotorNotifications;
using ConverterNotificationIds = ConverterNotifications;

public abstract class BaseSelectedBasetypeControllerStrategy<TInput, TResult> : ControllerWithMotorNotificationBase,
                                                                                IControllerStrategy<TInput, TResult>,
                                                                                IChangeNotifiable
    where TInput : ConverterInputBase<TInput>
    where TResult : ConverterDetailsResult<TResult>
{
    private SearchServiceState _state;
    private TResult _result;

    public delegate void ControllerStrategyStateEventHandler(object sender, ControllerStrategyEventArgs e);

    public event ControllerStrategyStateEventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    /// <summary>
    /// Axis-level notification IDs registered on the axis ID in RegisterForEvents; like every
    /// registered notification, they end in InputChanged through Notify.
    /// </summary>
    private readonly HashSet<int> _axisNotifications =
    [
        (int)AxisNotifications.MotorChanged,
        (int)AxisNotifications.InverterIdChanged,
        (int)AxisNotifications.LineReactorIdChanged,
        (int)AxisNotifications.ConverterCreated,
        (int)AxisNotifications.ConverterRemoved
    ];

    protected BaseSelectedBasetypeControllerStrategy(IChangeObserver changeObserver,
                                                     IAxis readOnlyAxis,
                                                     IAxisDataForConvertersFactory axisDataForConverterFactory)
        : base(changeObserver, readOnlyAxis)
    {
        AxisDataForConvertersFactory = axisDataForConverterFactory;
    }

    /// <summary>
    /// Builds a new set on each access, so no caller can change the IDs that later registrations
    /// see.
    /// </summary>
    protected override HashSet<int> MotorNotifications =>
        new()
        {
            (int) MotorNotificationIds.NumberOfPowerModulesChanged,
            (int)MotorNotificationIds.MotorConnectionChanged,
            (int)MotorNotificationIds.HardwareEditorSettingsChanged,
            (int)MotorNotificationIds.RatedPowerBrakingChanged
        };

    /// <summary>
    /// Subscribed on the converter's ID, and only when GetConverter returns non-null; subclasses
    /// may override it to change which converter notifications count as input changes.
    /// </summary>
    protected virtual HashSet<int> ConverterNotifications =>
        new()
        {
            (int)ConverterNotificationIds.NeedsEthernetExtensionChanged,
            (int)ConverterNotificationIds.ProductChanged,
            (int)ConverterNotificationIds.ProductRegenerated
        };

    public abstract TInput GetInputData();

    public abstract void SetSearchServiceResult(TResult result);

    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            // Raised on every assignment, even when the state is unchanged, and the event args
            // carry the new state.
            StateChanged?.Invoke(this, new ControllerStrategyEventArgs(_state));
        }
    }

    public virtual TResult Result
    {
        get => _result;
        protected set
        {
            // Raised on every assignment with empty args, so handlers read Result to get the new
            // value.
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    protected IAxisDataForConvertersFactory AxisDataForConvertersFactory { get; }
    protected IBaseConverter Converter { get; set; }

    public virtual ValidationState GetStateOfInputs()
    {
        // A blank or whitespace motor ID counts as missing input; only when a motor ID exists does
        // the axis' own motor validation decide.
        if (string.IsNullOrWhiteSpace(ReadOnlyAxis.GetMotorId()))
        {
            return ValidationState.InputMissing;
        }

        return ReadOnlyAxis.GetValidateMotorValidationState();
    }

    public virtual void RegisterForEvents()
    {
        // Without an axis nothing is registered and Converter keeps whatever value it had.
        if (ReadOnlyAxis == null)
        {
            return;
        }

        ChangeObserver.Register(this, ReadOnlyAxis.Id, _axisNotifications);
        ChangeObserver.Register(this, ReadOnlyAxis.Id, MotorCreatedOrRemovedNotifications);
        // Converter is captured only here, so DeleteSelectedBaseType depends on this method having
        // run first.
        Converter = GetConverter();

        if (Converter != null)
        {
            ChangeObserver.Register(this, Converter.Id, ConverterNotifications);
        }

        RegisterMotorNotifications(this, ReadOnlyAxis.GetMotorId());
    }

    public virtual void UnregisterFromEvents()
    {
        // Removes the registrations for this instance in one call rather than one per object ID.
        ChangeObserver.UnRegisterAll(this);
    }

    public void SetSearchServiceProgress(int progress) { }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    protected void OnRelevantInputChanged(object sender, EventArgs e)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    protected void CallOnResultChanged(object sender, EventArgs eventArgs)
    {
        // Forwards the original sender rather than this, unlike OnRelevantInputChanged, so
        // handlers see the object that raised the underlying event.
        ResultChanged?.Invoke(sender, eventArgs);
    }

    public void DeleteSelectedBaseType()
    {
        // Converter is assigned only in RegisterForEvents, so that must be called before this.
        Converter.DeleteSelectedProductAndOptions();
    }

    public virtual void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Motor creation or removal is handled first; InputChanged then fires for every
        // notification batch, whatever it contains.
        HandleMotorCreationOrRemoval(this, notifications);

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    protected abstract IBaseConverter GetConverter();

    Type IChangeNotifiable.GetType()
    {
        // Inside the explicit implementation this call binds to object.GetType, so it returns the
        // concrete subclass type instead of recursing.
        return GetType();
    }
}
