/*
 * Keeps the axis frequency limit validation of one control unit in step with the project. It
 * registers with the change observer for the control unit itself and for every resolvable axis on
 * it, plus that axis's motor and converter. It remembers those ids so the per-axis registrations
 * can be dropped and rebuilt. Every notification raises InputChanged, and some first rebuild the
 * per-axis registrations. GetInputData gathers axis containers, motor data, pulse frequencies and
 * CPU and CNC software identifiers. GetStateOfInputs merges upstream validation states, and
 * results and states are saved to or deleted from the control unit adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.CE.Infrastructure.Broker.AxisFrequencyLimitValidation;

public class AxisFrequencyLimitValidationBrokerStrategy :
    IBrokerStrategy<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult>, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject _project;
    private readonly IControlUnitAdapter _controlUnitAdapter;
    private readonly IMotorDataForControlUnitFactory _motorDataForControlUnitFactory;
    private readonly ExtendedAxisPropertyContainerFactory _extendedAxisPropertyContainerFactory;

    /// <summary>
    /// Ids registered by RegisterForAxisEvents, kept so UnregisterFromAxisEvents can drop just
    /// those registrations without touching the control unit's own one.
    /// </summary>
    private readonly List<string> _axisIds = [];
    private readonly List<string> _motorIds = [];
    private readonly List<string> _converterIds = [];

    /// <summary>
    /// Registered against the control unit id; of these, only 90101 also triggers a rebuild of the
    /// per-axis registrations in Notify.
    /// </summary>
    private readonly HashSet<int> _notifications =
    [
        90107,
        90101
    ];

    /// <summary>
    /// Registered for each axis id; all three trigger a rebuild of the per-axis registrations in
    /// Notify.
    /// </summary>
    private readonly HashSet<int> _axisNotifications =
    [
        20001,
        20002,
        20005
    ];

    /// <summary>
    /// Motor and converter notifications only raise InputChanged and never rebuild registrations.
    /// </summary>
    private readonly HashSet<int> _motorNotifications = [30008];

    private readonly HashSet<int> _converterNotifications =
        [40020];

    public event EventHandler? InputChanged;

    public AxisFrequencyLimitValidationBrokerStrategy(
        IChangeObserver changeObserver,
        Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject project,
        IAxisDataForCuFactory axisDataForCuFactory,
        IMotorDataForControlUnitFactory motorDataForControlUnitFactory,
        IControlUnitAdapter controlUnitAdapter,
        IConverterForControlUnitFactory converterForControlUnitFactory)
    {
        this._changeObserver = changeObserver;
        this._project = project;

        this._controlUnitAdapter = controlUnitAdapter;
        this._motorDataForControlUnitFactory = motorDataForControlUnitFactory;

        // The extended container factory is created once here and reused by every GetInputData
        // call.
        _extendedAxisPropertyContainerFactory =
            new ExtendedAxisPropertyContainerFactory(_project, axisDataForCuFactory, converterForControlUnitFactory);
    }

    public void RegisterForEvents()
    {
        // The control unit registration is made first, and the per-axis registrations follow; only
        // the latter are tracked in the id lists.
        _changeObserver.Register(this, _controlUnitAdapter.Id, _notifications);
        RegisterForAxisEvents();
    }

    private void RegisterForAxisEvents()
    {
        IEnumerable<AxisPropertyContainer> axisPropertyContainers = _controlUnitAdapter.GetAxisPropertyContainers();

        foreach (AxisPropertyContainer axisPropertyContainer in axisPropertyContainers)
        {
            Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis? axis = _project.GetAxis(axisPropertyContainer.ItemId);

            if (axis is null)
            {
                continue;
            }

            // An axis whose motor or converter is null is still registered for its own
            // notifications; only the missing part is skipped.
            _changeObserver.Register(this, axis.Id, _axisNotifications);
            _axisIds.Add(axis.Id);

            Shared.Motor.Infrastructure.Adapter.Interfaces.IReadOnlyMotor? motor = axis.GetMotor();

            if (motor is not null)
            {
                _changeObserver.Register(this, motor.Id, _motorNotifications);
                _motorIds.Add(motor.Id);
            }

            Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter? converter = axis.GetConverter();

            if (converter is not null)
            {
                _changeObserver.Register(this, converter.Id, _converterNotifications);
                _converterIds.Add(converter.Id);
            }
        }
    }

    public void UnregisterFromEvents()
    {
        // UnRegisterAll drops the control unit registration as well, unlike
        // UnregisterFromAxisEvents. The id lists are cleared so a later RegisterForEvents starts
        // from empty lists.
        _changeObserver.UnRegisterAll(this);
        _axisIds.Clear();
        _motorIds.Clear();
        _converterIds.Clear();
    }

    private void UnregisterFromAxisEvents()
    {
        // Axis, motor and converter ids share one loop because UnRegister takes only this instance
        // and the object id, not a notification set.
        foreach (string axisId in _axisIds.Concat(_motorIds).Concat(_converterIds))
        {
            _changeObserver.UnRegister(this, axisId);
        }

        _axisIds.Clear();
        _motorIds.Clear();
        _converterIds.Clear();
    }

    public bool IsCalculationNecessary()
    {
        // A control unit with a null or empty ParentId is reported as needing no calculation.
        return _controlUnitAdapter is not null && !string.IsNullOrEmpty(_controlUnitAdapter.ParentId);
    }

    public AxisFrequencyLimitValidationInput GetInputData()
    {
        IEnumerable<AxisPropertyContainer> axisPropertyContainers = _controlUnitAdapter.GetAxisPropertyContainers();
        List<ExtendedAxisPropertyContainer> extendedAxisPropertyContainers = [];
        // Both dictionaries are keyed by the container's ItemId; Dictionary.Add throws
        // ArgumentException if two resolvable containers carry the same ItemId.
        Dictionary<string, IMotorDataForControlUnit> motorDataByAxisIds = [];
        Dictionary<string, double?> pulseFrequenciesByAxisIds = [];

        foreach (var axisPropertyContainer in axisPropertyContainers)
        {
            // Axes the project cannot resolve are skipped, the same way registration does.
            var axis = _project.GetAxis(axisPropertyContainer.ItemId);

            if (axis is null)
            {
                continue;
            }

            extendedAxisPropertyContainers.Add(_extendedAxisPropertyContainerFactory.Create(axisPropertyContainer));

            // Motor data is created from the resolved axis.Id, although it is stored under the
            // container's ItemId.
            motorDataByAxisIds.Add(axisPropertyContainer.ItemId,
                _motorDataForControlUnitFactory.Create(axis.Id));

            pulseFrequenciesByAxisIds.Add(axisPropertyContainer.ItemId,
                axis.GetActualPulseFrequency());
        }

        // If no control electronics matches the parent id, the null-conditional yields a null CPU
        // order number, and cpuId below is likewise null before it is passed to GetCncSoftware.
        string cpuOrderNumber =
            _project
                .ControlElectronics.GetControlElectronics(_controlUnitAdapter.ParentId)?
                .GetAssignedCPUOrderNumber();

        string cpuId = _project.ControlElectronics.GetControlElectronics(_controlUnitAdapter.ParentId)
            ?.GetAssignedCPUId();
        string cncSwId = _project.ControlElectronics.GetCncSoftware(cpuId);

        return new AxisFrequencyLimitValidationInput(extendedAxisPropertyContainers, motorDataByAxisIds,
            pulseFrequenciesByAxisIds, cncSwId, cpuOrderNumber);
    }

    /// <summary>
    /// Combines the control unit's control mode state with each motor's and converter's state.
    /// Priority is Failed, then unset, then Pending, so one Failed anywhere outweighs
    /// every other state.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        var cuValidationState = _controlUnitAdapter.GetAxisControlModeValidationState();
        // These LINQ queries are lazy, so each Contains call below re-runs the axis and motor or
        // converter lookups. An axis that cannot be resolved, or has no motor or converter, yields
        // null. Null matches none of the checked states and so does not affect the result.
        var axesCompatibilityValidationStates = _controlUnitAdapter
            .GetAxisPropertyContainers().Select(x => _project.GetAxis(x.ItemId)?.GetMotor())
            .Select(x => x?.GetValidateMotorValidationState());
        var convertorValidationStates = _controlUnitAdapter
            .GetAxisPropertyContainers().Select(x => _project.GetAxis(x.ItemId)?.GetConverter())
            .Select(x => x?.GetValidationState());

        if ( cuValidationState == ValidationState.Failed
        ||axesCompatibilityValidationStates.Contains(ValidationState.Failed)
        ||convertorValidationStates.Contains(ValidationState.Failed))
        {
            return ValidationState.Failed;
        }

        // Example: a control unit in Done, one motor in Pending and one converter in
        // __Uninitialized__ give __Uninitialized__ here, because this check runs before the
        // Pending one.
        if (cuValidationState == ValidationState.__Uninitialized__
            || axesCompatibilityValidationStates.Contains(ValidationState.__Uninitialized__)
            || convertorValidationStates.Contains(ValidationState.__Uninitialized__))
        {
            return ValidationState.__Uninitialized__;
        }

        if (cuValidationState == ValidationState.Pending
            || axesCompatibilityValidationStates.Contains(ValidationState.Pending)
            || convertorValidationStates.Contains(ValidationState.Pending))
        {
            return ValidationState.Pending;
        }

        // Reached when none of the checked states is Failed, __Uninitialized__ or Pending. This
        // also covers a control unit without axis containers whose own state is none of those.
        return ValidationState.Done;
    }

    /// <summary>
    /// State and result are stored on the control unit adapter, not on the axes, motors or
    /// converters that fed the input.
    /// </summary>
    public void SetValidationState(ValidationState validationState)
    {
        _controlUnitAdapter.SaveAxisFrequencyLimitValidationState(validationState);
    }

    public void SetValidationResult(AxisFrequencyLimitValidationResult result)
    {
        _controlUnitAdapter.SaveAxisFrequencyLimitValidationResult(result);
    }

    public void DeleteValidationResult()
    {
        _controlUnitAdapter.DeleteAxisFrequencyLimitValidationResult();
    }

    public void DeleteValidationState()
    {
        _controlUnitAdapter.DeleteAxisFrequencyLimitValidationState();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only these four ids rebuild the per-axis registrations. Old axis, motor and converter
        // registrations are dropped and re-created from the control unit's current containers,
        // while the control unit registration stays in place.
        if (notifications.ContainsAnyNotifications([
                90101,
                20001,
                20002,
                20005]))
        {
            UnregisterFromAxisEvents();
            RegisterForAxisEvents();
        }

        // Raised for every delivered notification, after any re-registration above has finished.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Explicit interface implementation that returns the runtime type through object.GetType.
    /// </summary>
    Type IChangeNotifiable.GetType() => GetType();
}
