/*
 * Base controller that edits the four load factors for simple selection on the motor taken from
 * the axis at construction: base-load speed and load, and overload speed and load. Initialize
 * registers with the change observer for two notification ids on that motor and reads the current
 * factors; each later notification rereads them, refreshes OverloadChangeableSelector from the
 * motor and raises MotorFactorsChanged. The setters read the motor's current factors, replace one
 * value and write a new set back only when a motor is selected and the value differs.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Backend.Common;

public abstract class AbstractSelectedMotorFactorsController<TTorqueFactorService> : IAbstractSelectedMotorFactorsController<TTorqueFactorService>, IChangeNotifiable
{
    public IAxis Axis { get; }
    public TTorqueFactorService GetWorkLoadService { get; }

    /// <summary>
    /// Fixed at construction; a motor later set on the axis is not picked up here.
    /// </summary>
    public IMotor Motor { get; }
    public SelectedMotorFactorsInformation SelectedMotorFactorsInformation { get; private set; }
    public bool OverloadChangeableSelector { get; set; }

    public event EventHandler MotorFactorsChanged;

    private readonly IChangeObserver _changeObserver;

    private readonly HashSet<int> _notifications =
    [
        30005,
        30000
    ];

    protected AbstractSelectedMotorFactorsController(IAxis axis, IChangeObserver changeObserver, TTorqueFactorService getTorqueFactorService)
    {
        _changeObserver = changeObserver;
        Axis = axis;
        Motor = axis.GetMotor();
        GetWorkLoadService = getTorqueFactorService;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        UpdateLoadFactors();
    }

    /// <summary>
    /// Example: current (1.0, 1.0, 1.5, 2.0) and factor 1.2 give (1.0, 1.2, 1.5, 2.0) when the
    /// selector is true, and (1.0, 1.2, 1.0, 1.2) when it is false.
    /// </summary>
    public void SetBaseloadTorqueFactor(SZDouble factor)
    {
        var current = Motor.GetLoadFactorsForSimpleSelection();
        if (IsMotorSelected() && !Compare.Double.IsEqual(factor, current.BaseloadWorkLoad))
        {
            var temp = new LoadFactorsForSimpleSelection(current.BaseloadWorkSpeed, factor, current.OverloadWorkSpeed, current.OverloadWorkLoad);
            // With overload not changeable, the overload pair mirrors the new base-load pair.
            if (OverloadChangeableSelector == false)
            {
                temp = new LoadFactorsForSimpleSelection(current.BaseloadWorkSpeed, factor, current.BaseloadWorkSpeed, factor);
            }

            Motor.SetLoadFactorsForSimpleSelection(temp);
        }
    }

    public abstract void SetBaseloadSpeedAndAdjustTorqueFactor(SZDouble factor);

    public void SetOverloadSpeedFactor(SZDouble factor)
    {
        var current = Motor.GetLoadFactorsForSimpleSelection();
        if (IsMotorSelected() && !Compare.Double.IsEqual(factor, current.OverloadWorkSpeed))
        {
            var temp = new LoadFactorsForSimpleSelection(current.BaseloadWorkSpeed, current.BaseloadWorkLoad, factor, current.OverloadWorkLoad);
            Motor.SetLoadFactorsForSimpleSelection(temp);
        }
    }

    public void SetOverloadTorqueFactor(SZDouble factor)
    {
        var current = Motor.GetLoadFactorsForSimpleSelection();
        if (IsMotorSelected() && !Compare.Double.IsEqual(factor, current.OverloadWorkLoad))
        {
            var temp = new LoadFactorsForSimpleSelection(current.BaseloadWorkSpeed, current.BaseloadWorkLoad, current.OverloadWorkSpeed, factor);
            Motor.SetLoadFactorsForSimpleSelection(temp);
        }
    }

    public void SetOverloadChangeableSelector(bool state)
    {
        var current = Motor.GetOverloadChangeable();
        // The motor is updated when its flag is unset or differs from the requested state; an
        // equal stored flag changes nothing.
        var stateHasChanged = current.HasValue && current.Value != state;
        if ((IsMotorSelected()) && (current.HasValue == false || stateHasChanged))
        {
            var currentLoadFactorsForSimpleSelection = Motor.GetLoadFactorsForSimpleSelection();
            // While the selector is true, the overload factors are reset to the base-load ones
            // before the new flag is stored.
            if (OverloadChangeableSelector)
            {
                currentLoadFactorsForSimpleSelection = new LoadFactorsForSimpleSelection(currentLoadFactorsForSimpleSelection.BaseloadWorkSpeed, currentLoadFactorsForSimpleSelection.BaseloadWorkLoad,
                    currentLoadFactorsForSimpleSelection.BaseloadWorkSpeed, currentLoadFactorsForSimpleSelection.BaseloadWorkLoad);
            }

            Motor.SetOverloadChangeable(state, currentLoadFactorsForSimpleSelection);
        }
    }

    public void Deinitialize()
    {
        _changeObserver?.UnRegisterAll(this);
    }

    public void Initialize()
    {
        _changeObserver?.Register(this, Motor.Id, _notifications);
        UpdateLoadFactors();
    }

    private void OnCheckBoxSelectionChanged(object? sender, EventArgs? e)
    {
        var tempOverloadChangeable = Motor.GetOverloadChangeable();
        // The selector is false only when the motor flag is explicitly false; an unset flag counts
        // as true.
        OverloadChangeableSelector = !tempOverloadChangeable.HasValue || tempOverloadChangeable.Value;
    }

    private void UpdateLoadFactors()
    {
        if (!IsMotorSelected())
        {
            return;
        }

        OnCheckBoxSelectionChanged(null, EventArgs.Empty);

        var currentLoadFactorsForSimpleSelection = Motor.GetLoadFactorsForSimpleSelection();

        // With no factors, SelectedMotorFactorsInformation keeps its old value and no event is
        // raised.
        if (currentLoadFactorsForSimpleSelection == null)
        {
            return;
        }

        SelectedMotorFactorsInformation = new SelectedMotorFactorsInformation(currentLoadFactorsForSimpleSelection);

        MotorFactorsChanged?.Invoke(this, EventArgs.Empty);
    }

    public bool IsMotorSelected()
    {
        // A motor counts as selected when either its id or its name is non-empty.
        return !string.IsNullOrEmpty(Motor.Id) || !string.IsNullOrEmpty(Motor.Name);
    }


    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
