/*
 * Gives one input item per ramp-up setting of an axis. Each item is built from a RampUpUserInput
 * snapshot read from the ramp-up adapter, together with a callback that writes that one field
 * back. The constructor builds the items once. Initialize registers with the change observer on
 * the adapter's id and refreshes the items, and Deinitialize unregisters, so the two must be
 * called as a pair. Every registered notification triggers a full reread and an in-place update of
 * the same item objects, followed by InputChanged. Writes rebuild the whole input from the stored
 * copy read at the time of the write, not from the snapshot the item was built from.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.RampUp;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

/// <summary>
/// Hands the ramp-up user input of an axis (read from and written to its ramp-up adapter) to the
/// input form as items. The load inertia comes from the spindle mechanics of the load when the load
/// defines one (the ramp-up calculation then uses that value), otherwise the user enters it. Using
/// the load as additional counter torque is offered only for a load characteristic that is no spindle.
/// </summary>
public class RampUpUserInputController : IRampUpUserInputController, IChangeNotifiable
{
    /// <summary>
    /// Source and sink of the stored user input. It is the only dependency the constructor
    /// requires; its Id is the key used for observer registration.
    /// </summary>
    private IRampUpAdapter RampUpAdapter { get; }
    /// <summary>
    /// Together with LoadDataProviderFactory this supplies the spindle inertia; if either is null,
    /// LoadInertia4Spindle stays null.
    /// </summary>
    private IReadOnlyLoadAdapter LoadAdapter { get; }
    /// <summary>
    /// If this is null, the load-as-counter-torque item is never available.
    /// </summary>
    private IRampUpLoadInfo RampUpLoadInfo { get; }
    private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    /// <summary>
    /// If this is null, Initialize registers nothing, Deinitialize does nothing, and the items
    /// change only through their own setters.
    /// </summary>
    private IChangeObserver ChangeObserver { get; }

    /// <summary>
    /// Registered on the axis id (the ramp-up adapter's id): the stored user input changed, or a
    /// load device was created or removed (which changes the spindle inertia).
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new()
    {
        (int)RampUpInputChangeRequestsId.RampUpSelectionsChangeRequest,
        NotificationLoad.MechanicalSystemCreatedOrRemoved,
        NotificationLoad.MotionProfileCreatedOrRemoved
    };

    /// <summary>
    /// Raised after every Notify, once the items already hold the new values.
    /// </summary>
    public event EventHandler InputChanged;

    /// <summary>
    /// Sum of the load inertia of the spindle mechanics of the load; null when the load defines none.
    /// </summary>
    public double? LoadInertia4Spindle { get; private set; }

    /// <summary>
    /// Editable only while LoadInertia4Spindle is null; with a spindle load it shows the spindle
    /// value and cannot be written.
    /// </summary>
    public SingleNumericInputItem<RampUpAttributeId> LoadInertiaAtMotorShaftItem { get; }
    public SingleNumericInputItem<RampUpAttributeId> CounterTorqueAtMotorShaftItem { get; }
    /// <summary>
    /// Offered only when RampUpLoadInfo reports a load characteristic that is not a spindle; this
    /// is recomputed on every refresh.
    /// </summary>
    public SingleInputItem<bool> UseLoadAsAdditionalCounterTorqueItem { get; }
    public SingleNumericInputItem<RampUpAttributeId> MaxRampUpSpeedItem { get; }
    public SingleNumericInputItem<RampUpAttributeId> MechanicalTorqueLimitItem { get; }
    public SingleNumericInputItem<RampUpAttributeId> UsedMaximumInfeedPowerItem { get; }
    public SingleNumericInputItem<RampUpAttributeId> UsedMaximumRegenerativeOrBrakingPowerItem { get; }
    public SingleInputItem<bool> ConsiderRampUpInDcLinkPowerCalculationItem { get; }
    public SingleInputItem<bool> ConsiderRampDownInDcLinkPowerCalculationItem { get; }

    public RampUpUserInputController(
        IRampUpAdapter rampUpAdapter,
        IReadOnlyLoadAdapter loadAdapter,
        IRampUpLoadInfo rampUpLoadInfo,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IChangeObserver changeObserver)
    {
        // A null adapter fails at construction. Every other dependency may be null and only
        // switches off the feature it serves.
        RampUpAdapter = rampUpAdapter ?? throw new ArgumentNullException(nameof(rampUpAdapter));
        LoadAdapter = loadAdapter;
        RampUpLoadInfo = rampUpLoadInfo;
        LoadDataProviderFactory = loadDataProviderFactory;
        ChangeObserver = changeObserver;

        // This must come before the items are created, because CreateLoadInertiaItem branches on
        // it.
        LoadInertia4Spindle = ReadLoadInertia4Spindle();
        var input = RampUpAdapter.ReadUserInput();
        LoadInertiaAtMotorShaftItem = CreateLoadInertiaItem(input);
        CounterTorqueAtMotorShaftItem = CreateCounterTorqueItem(input);
        UseLoadAsAdditionalCounterTorqueItem = CreateUseLoadAsAdditionalCounterTorqueItem(input);
        MaxRampUpSpeedItem = CreateMaxRampUpSpeedItem(input);
        MechanicalTorqueLimitItem = CreateMechanicalTorqueLimitItem(input);
        UsedMaximumInfeedPowerItem = CreateUsedMaximumInfeedPowerItem(input);
        UsedMaximumRegenerativeOrBrakingPowerItem = CreateUsedMaximumRegenerativeOrBrakingPowerItem(input);
        ConsiderRampUpInDcLinkPowerCalculationItem = CreateConsiderRampUpItem(input);
        ConsiderRampDownInDcLinkPowerCalculationItem = CreateConsiderRampDownItem(input);
    }

    public void Initialize()
    {
        // The immediate refresh catches changes made between construction and registration.
        ChangeObserver?.Register(this, RampUpAdapter.Id, _axisNotifications);
        UpdateItems();
    }

    public void Deinitialize()
    {
        // Drops every registration of this instance, so no notification reaches it after this
        // call.
        ChangeObserver?.UnRegisterAll(this);
    }

    /// <summary>
    /// The content of the notification set is not inspected: any notification rereads everything.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        UpdateItems();
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void UpdateItems()
    {
        LoadInertia4Spindle = ReadLoadInertia4Spindle();
        var input = RampUpAdapter.ReadUserInput();
        // Update copies the newly built item into the existing one, so references already handed
        // out stay valid.
        LoadInertiaAtMotorShaftItem.Update(CreateLoadInertiaItem(input));
        CounterTorqueAtMotorShaftItem.Update(CreateCounterTorqueItem(input));
        UseLoadAsAdditionalCounterTorqueItem.Update(CreateUseLoadAsAdditionalCounterTorqueItem(input));
        MaxRampUpSpeedItem.Update(CreateMaxRampUpSpeedItem(input));
        MechanicalTorqueLimitItem.Update(CreateMechanicalTorqueLimitItem(input));
        UsedMaximumInfeedPowerItem.Update(CreateUsedMaximumInfeedPowerItem(input));
        UsedMaximumRegenerativeOrBrakingPowerItem.Update(CreateUsedMaximumRegenerativeOrBrakingPowerItem(input));
        ConsiderRampUpInDcLinkPowerCalculationItem.Update(CreateConsiderRampUpItem(input));
        ConsiderRampDownInDcLinkPowerCalculationItem.Update(CreateConsiderRampDownItem(input));
    }

    private double? ReadLoadInertia4Spindle()
    {
        if (LoadAdapter == null || LoadDataProviderFactory == null)
        {
            return null;
        }

        // A factory that returns null gives null, which counts as "no spindle" just as a missing
        // adapter does.
        return LoadDataProviderFactory.Create(LoadAdapter.GetAxisId())?.GetSumOfLoadInertia4SpindleMechanics();
    }

    /// <summary>
    /// Writes the stored input with the one change applied; the adapter stores the whole input at once.
    /// </summary>
    private void Write(Func<RampUpUserInput, RampUpUserInput> change)
    {
        // The change is applied to the stored input read now, so fields written by other items
        // since this item was built are kept.
        var newInput = change(RampUpAdapter.ReadUserInput());
        // If the change leaves the input equal to the stored one, nothing is written.
        if (!newInput.Equals(RampUpAdapter.ReadUserInput()))
        {
            RampUpAdapter.WriteUserInput(newInput);
        }
    }

    private SingleNumericInputItem<RampUpAttributeId> CreateLoadInertiaItem(RampUpUserInput input)
    {
        // A spindle load fixes the inertia: it is shown, and the stored user value is not used.
        if (LoadInertia4Spindle.HasValue)
        {
            // The displayed value is the spindle sum and the second argument is the stored user
            // value. There is no write callback, so the stored value stays untouched and is shown
            // again once the load no longer defines a spindle.
            return new SingleNumericInputItem<RampUpAttributeId>(
                new NumericInputValue(new SZDouble(LoadInertia4Spindle.Value), input.LoadInertiaAtMotorShaft),
                null, isEditable: false);
        }

        // Every setter rebuilds all nine positional arguments in a fixed order: inertia, counter
        // torque, use-load flag, ramp-up speed, torque limit, infeed power, regenerative or
        // braking power, ramp-up flag, ramp-down flag. A value put in the wrong slot would be
        // written silently into another field.
        return new SingleNumericInputItem<RampUpAttributeId>(input.LoadInertiaAtMotorShaft,
            value => Write(i => new RampUpUserInput(value, i.CounterTorqueAtMotorShaft, i.UseLoadAsAdditionalCounterTorque,
                i.MaxRampUpSpeed, i.MechanicalTorqueLimit, i.UsedMaximumInfeedPower, i.UsedMaximumRegenerativeOrBrakingPower,
                i.ConsiderRampUpInDcLinkPowerCalculation, i.ConsiderRampDownInDcLinkPowerCalculation)));
    }

    private SingleNumericInputItem<RampUpAttributeId> CreateCounterTorqueItem(RampUpUserInput input) =>
        new(input.CounterTorqueAtMotorShaft,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, value, i.UseLoadAsAdditionalCounterTorque,
                i.MaxRampUpSpeed, i.MechanicalTorqueLimit, i.UsedMaximumInfeedPower, i.UsedMaximumRegenerativeOrBrakingPower,
                i.ConsiderRampUpInDcLinkPowerCalculation, i.ConsiderRampDownInDcLinkPowerCalculation)));

    /// <summary>
    /// A null RampUpLoadInfo makes the item unavailable; the stored flag is still shown and kept.
    /// </summary>
    private SingleInputItem<bool> CreateUseLoadAsAdditionalCounterTorqueItem(RampUpUserInput input) =>
        new(input.UseLoadAsAdditionalCounterTorque,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, i.CounterTorqueAtMotorShaft, value,
                i.MaxRampUpSpeed, i.MechanicalTorqueLimit, i.UsedMaximumInfeedPower, i.UsedMaximumRegenerativeOrBrakingPower,
                i.ConsiderRampUpInDcLinkPowerCalculation, i.ConsiderRampDownInDcLinkPowerCalculation)),
            isAvailable: RampUpLoadInfo?.IsLoadCharacteristicLoadButNotSpindle() ?? false);

    /// <summary>
    /// The new speed goes into the fourth slot; every other field comes from the stored input read
    /// at the time of writing.
    /// </summary>
    private SingleNumericInputItem<RampUpAttributeId> CreateMaxRampUpSpeedItem(RampUpUserInput input) =>
        new(input.MaxRampUpSpeed,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, i.CounterTorqueAtMotorShaft, i.UseLoadAsAdditionalCounterTorque,
                value, i.MechanicalTorqueLimit, i.UsedMaximumInfeedPower, i.UsedMaximumRegenerativeOrBrakingPower,
                i.ConsiderRampUpInDcLinkPowerCalculation, i.ConsiderRampDownInDcLinkPowerCalculation)));

    /// <summary>
    /// The new torque limit goes into the fifth slot.
    /// </summary>
    private SingleNumericInputItem<RampUpAttributeId> CreateMechanicalTorqueLimitItem(RampUpUserInput input) =>
        new(input.MechanicalTorqueLimit,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, i.CounterTorqueAtMotorShaft, i.UseLoadAsAdditionalCounterTorque,
                i.MaxRampUpSpeed, value, i.UsedMaximumInfeedPower, i.UsedMaximumRegenerativeOrBrakingPower,
                i.ConsiderRampUpInDcLinkPowerCalculation, i.ConsiderRampDownInDcLinkPowerCalculation)));

    /// <summary>
    /// The new infeed power goes into the sixth slot.
    /// </summary>
    private SingleNumericInputItem<RampUpAttributeId> CreateUsedMaximumInfeedPowerItem(RampUpUserInput input) =>
        new(input.UsedMaximumInfeedPower,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, i.CounterTorqueAtMotorShaft, i.UseLoadAsAdditionalCounterTorque,
                i.MaxRampUpSpeed, i.MechanicalTorqueLimit, value, i.UsedMaximumRegenerativeOrBrakingPower,
                i.ConsiderRampUpInDcLinkPowerCalculation, i.ConsiderRampDownInDcLinkPowerCalculation)));

    /// <summary>
    /// The new regenerative or braking power goes into the seventh slot.
    /// </summary>
    private SingleNumericInputItem<RampUpAttributeId> CreateUsedMaximumRegenerativeOrBrakingPowerItem(RampUpUserInput input) =>
        new(input.UsedMaximumRegenerativeOrBrakingPower,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, i.CounterTorqueAtMotorShaft, i.UseLoadAsAdditionalCounterTorque,
                i.MaxRampUpSpeed, i.MechanicalTorqueLimit, i.UsedMaximumInfeedPower, value,
                i.ConsiderRampUpInDcLinkPowerCalculation, i.ConsiderRampDownInDcLinkPowerCalculation)));

    /// <summary>
    /// The ramp-up flag goes into the eighth slot.
    /// </summary>
    private SingleInputItem<bool> CreateConsiderRampUpItem(RampUpUserInput input) =>
        new(input.ConsiderRampUpInDcLinkPowerCalculation,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, i.CounterTorqueAtMotorShaft, i.UseLoadAsAdditionalCounterTorque,
                i.MaxRampUpSpeed, i.MechanicalTorqueLimit, i.UsedMaximumInfeedPower, i.UsedMaximumRegenerativeOrBrakingPower,
                value, i.ConsiderRampDownInDcLinkPowerCalculation)));

    /// <summary>
    /// The ramp-down flag goes into the ninth and last slot.
    /// </summary>
    private SingleInputItem<bool> CreateConsiderRampDownItem(RampUpUserInput input) =>
        new(input.ConsiderRampDownInDcLinkPowerCalculation,
            value => Write(i => new RampUpUserInput(i.LoadInertiaAtMotorShaft, i.CounterTorqueAtMotorShaft, i.UseLoadAsAdditionalCounterTorque,
                i.MaxRampUpSpeed, i.MechanicalTorqueLimit, i.UsedMaximumInfeedPower, i.UsedMaximumRegenerativeOrBrakingPower,
                i.ConsiderRampUpInDcLinkPowerCalculation, value)));
}
