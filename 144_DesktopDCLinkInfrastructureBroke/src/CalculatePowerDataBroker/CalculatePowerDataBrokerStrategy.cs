/*
 * Supplies the power-data calculation for one DC link: its inputs, the check on whether to run,
 * where results are stored, and which changes retrigger it. GetInputData reads converter,
 * dimensioning-calculator, mechanical-system and motor data keyed by the link id, plus lists of
 * gantry and main/sub axes. IsCalculationNecessary and GetStateOfInputs decide whether the
 * calculation runs and whether its inputs are ready. The Set and Delete methods write the
 * power-data state and result back onto the link. RegisterForEvents subscribes through
 * DcLinkRegistrationHelper to link, axis, converter and motor events. Notify lets the helper
 * adjust those subscriptions and then raises InputChanged.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.VS_CalculatePowerData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using DcLinkRegistrationHelper = Desktop.DCLink.Infrastructure.Commons.DcLinkRegistrationHelper;

namespace Desktop.DCLink.Infrastructure.Broker.CalculatePowerDataBroker;

public class CalculatePowerDataBrokerStrategy : IBrokerStrategy<CalculatePowerDataInput, CalculatePowerDataResult>, IChangeNotifiable
{
    private readonly IReadOnlyProject _project;
    private readonly IDCLink _dcLink;
    private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
    private readonly IConverterDimensioningCalculatorForDcLinkFactory _converterDimensioningCalculatorForDcLinkFactory;
    private readonly IMechanicalSystemDataForDcLinkFactory _mechanicalSystemDataForDcLinkFactory;
    private readonly IMotorData4DCLinkFactory _motorDataForDcLinkFactory;
    /// <summary>
    /// The helper is created with this strategy as its notifiable, so every subscription it makes
    /// is delivered to Notify.
    /// </summary>
    private readonly DcLinkRegistrationHelper _registrationHelper;

    /// <summary>
    /// Raised at the end of every Notify call, after the helper has updated its subscriptions.
    /// </summary>
    public event EventHandler? InputChanged;



    /// <summary>
    /// These axis event ids are used for each assigned axis in RegisterForEvents. Notify passes the
    /// same set again, so axes that become assigned later are subscribed to the same events.
    /// </summary>
    private readonly HashSet<int> _axisNotifications =
    [
        (int)AxisDataChangedEvents.AXIS_DETAILED_OPERATING_CONDITIONS_CHANGED,
        (int)AxisDataChangedEvents.AXIS_REGENERATION_OPERATING_HOURS_CHANGED,
        (int)AxisDataChangedEvents.AXIS_MOTIONLESS_OPERATING_HOURS_CHANGED,
        (int)AxisDataChangedEvents.AXIS_DUTY_CYCLE_SELECTED,
        (int)AxisDataChangedEvents.AXIS_LOAD_DISTRIBUTION_CHANGED,
        (int)AxisDataChangedEvents.AXIS_GANTRY_FACTOR_CHANGED,
        (int)AxisDataChangedEvents.AXIS_DUTY_CYCLE_REDUCTION_CHANGED,
        (int)AxisDataChangedEvents.AXIS_DUTY_CYCLE_REDUCTION_CHANGED_UPDATED
    ];

    /// <summary>
    /// For converters, only a change in the overload dimensioning selection retriggers the
    /// calculation.
    /// </summary>
    private readonly HashSet<int> _converterNotifications =
    [
        (int)ConverterDataChangedEvents.CONVERTER_OVERLOAD_DIMENSIONING_SELECTION_CHANGED
    ];

    /// <summary>
    /// Motor subscriptions are made only for motors referenced by assigned axes.
    /// </summary>
    private readonly HashSet<int> _motorNotifications =
    [
        (int)MotorDataChangedEvents.MOTOR_CHOKE_CONNECTIONS,
        (int)MotorDataChangedEvents.MOTOR_CHOKE_DATA_CHANGED
    ];

    public CalculatePowerDataBrokerStrategy(IChangeObserver changeObserver, IReadOnlyProject project, IDCLink dcLink,
        IConverterForDcLinkFactory converterDataForDcLinkFactory,
        IConverterDimensioningCalculatorForDcLinkFactory converterDimensioningCalculatorForDcLinkFactory,
        IMechanicalSystemDataForDcLinkFactory mechanicalSystemDataForDcLinkFactory,
        IMotorData4DCLinkFactory motorDataForDcLinkFactory)
    {
        _project = project;
        _dcLink = dcLink;
        _converterDataForDcLinkFactory = converterDataForDcLinkFactory;
        _converterDimensioningCalculatorForDcLinkFactory = converterDimensioningCalculatorForDcLinkFactory;
        _mechanicalSystemDataForDcLinkFactory = mechanicalSystemDataForDcLinkFactory;
        _motorDataForDcLinkFactory = motorDataForDcLinkFactory;

        // The helper receives this object from inside the constructor. Every field is already
        // assigned by that point.
        _registrationHelper = new DcLinkRegistrationHelper(changeObserver, project, this);
    }

    public CalculatePowerDataInput GetInputData()
    {
        // Inputs are built only when the bus validation result is Warning or Ok; any other
        // result yields an input made entirely of nulls.
        var validationResult = _dcLink.GetValidationResult();

        if (validationResult is ValidationResult.Warning or ValidationResult.Ok)
        {
            // All four lookups are keyed by the same link id, so together they describe one bus.
            var converterDataForDc = _converterDataForDcLinkFactory.GetConverterDataConnectedToDcLink(_dcLink.Id);
            var converterDimensioningCalculatorForDc =
                _converterDimensioningCalculatorForDcLinkFactory.CreateForDcLink(_dcLink.Id);
            var mechanicalSystemDataForDc = _mechanicalSystemDataForDcLinkFactory.GetMechanicalSystemDataProviderForDcLink(_dcLink.Id);
            var motorDataForDc = _motorDataForDcLinkFactory.GetMotorDataConnectedToDcLink(_dcLink.Id);

            // Both lists are read from the project at call time, so they reflect the current
            // load-distribution settings of each axis.
            var gantryAxes = CollectGantryAxes();
            var mainSubAxes = CollectMainSubAxes();

            return new CalculatePowerDataInput(
                _dcLink.GetPowerGroups(),
                converterDataForDc,
                converterDimensioningCalculatorForDc,
                mechanicalSystemDataForDc,
                motorDataForDc,
                gantryAxes,
                mainSubAxes
            );
        }

        // The null-forgiving operator lets nulls go into parameters declared non-nullable.
        // Consumers receive nulls for the power groups, the mechanical data and both axis lists.
        return new CalculatePowerDataInput(null!, null, null, null!, null, null!, null!);
    }

    /// <summary>
    /// Returns assigned axis ids in assignment order, keeping only those whose load distribution is
    /// gantry. An id the project cannot resolve gives null, and null == true is false, so that axis
    /// is skipped. For example, with A, B and C assigned, B gantry and C unknown, the result is
    /// [B].
    /// </summary>
    private IEnumerable<string> CollectGantryAxes()
    {
        var axes = _dcLink.GetAssignedAxes();
        List<string> gantryAxes = [];
        foreach (var axis in axes)
        {
            if  (_project.GetAxis(axis)?.GetLoadDistributionSettings().IsGantry() == true)
            {
                gantryAxes.Add(axis);
            }
        }

        return gantryAxes;
    }

    /// <summary>
    /// Works the same way as CollectGantryAxes, but keeps only axes whose load distribution is
    /// main/sub; unresolved ids are skipped.
    /// </summary>
    private IEnumerable<string> CollectMainSubAxes()
    {
        var axes = _dcLink.GetAssignedAxes();
        List<string> mainSubAxes = [];
        foreach (var axis in axes)
        {
            if  (_project.GetAxis(axis)?.GetLoadDistributionSettings().IsMainSub() == true)
            {
                mainSubAxes.Add(axis);
            }
        }

        return mainSubAxes;
    }

    /// <summary>
    /// A bus whose validation result is Unknown (not calculated) is skipped, so power data follows the bus's
    /// own validation.
    /// </summary>
    public bool IsCalculationNecessary()
    {
        var dcLinkRef = _dcLink;

        // Every result except Unknown, Error included, counts as necessary. For Error,
        // GetInputData then returns the all-null input.
        return dcLinkRef is not null && dcLinkRef.GetValidationResult() != ValidationResult.Unknown;
    }

    /// <summary>
    /// Returns the first state other than Done found: the bus state first, then each assigned axis's
    /// converter in assignment order. Axes without a converter are ignored.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        var state = _dcLink.GetValidationState();

        if (state != ValidationState.Done)
        {
            return state;
        }

        var assignedAxes = _dcLink.GetAssignedAxes();

        foreach (var axisId in assignedAxes)
        {
            // An axis the project cannot resolve, or one with no converter, gives null and is
            // skipped rather than blocking. For example, if the bus is Done and the second axis's
            // converter is not Done, that converter's state is returned.
            var converter = _project.GetAxis(axisId)?.GetConverter();

            if (converter != null)
            {
                var inputState = converter.GetValidationState();

                if (inputState != ValidationState.Done)
                {
                    return inputState;
                }
            }
        }

        return ValidationState.Done;
    }

    public void SetValidationState(ValidationState validationState)
    {
        // The state is written to the power-data slot. This is separate from the bus's own
        // validation state, which GetStateOfInputs reads.
        _dcLink.SetValidationStateForPowerData(validationState);
    }

    public void SetValidationResult(CalculatePowerDataResult result)
    {
        _dcLink.SetCalculatedPowerDataResult(result);
    }

    public void DeleteValidationResult()
    {
        // The null-conditional call makes this a no-op when no link is held.
        _dcLink?.DeleteValidationResultForPowerData();
    }

    public void DeleteValidationState()
    {
        _dcLink?.DeleteValidationStateForPowerData();
    }

    public void RegisterForEvents()
    {
        // At link level, the strategy listens for axes being assigned or unassigned, and for
        // changes to operating hours and to the mechanical system.
        _registrationHelper.Register(_dcLink.Id, [(int)DcLinkDataChangedEvents.DCLINK_ASSIGN_AXIS_FROM_DCLINKS, (int)DcLinkDataChangedEvents.DCLINK_ASSIGN_AXIS_TO_DCLINKS, (int)DcLinkDataChangedEvents.DCLINK_OPERATING_HOURS_CHANGED, (int)DcLinkDataChangedEvents.DCLINK_MECHANICAL_SYSTEM_CHANGED]);

        foreach (var axis in _dcLink.GetAssignedAxes())
        {
            // Each assigned axis is subscribed for both its axis events and its converter's
            // events.
            _registrationHelper.RegisterForAxis(axis, _axisNotifications, _converterNotifications);
        }

        foreach (var axis in _dcLink.GetAssignedAxes())
        {
            // Axes that are missing from the project, or that have no motor id, get no motor
            // subscription.
            var motor = _project.GetAxis(axis)?.GetMotorId();
            if (motor != null)
            {
                _registrationHelper.RegisterForMotor(motor, _motorNotifications);
            }
        }
    }

    public void UnregisterFromEvents()
    {
        _registrationHelper.UnRegisterAll();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Subscriptions are corrected first, for assignment changes, then motor and converter
        // creation or removal. Only after that are listeners told that the input changed.
        _registrationHelper.OnDcLinkAssignmentChanged(notifications, _axisNotifications, _converterNotifications, _motorNotifications);
        _registrationHelper.OnMotorCreatedOrRemoved(notifications, _motorNotifications);
        _registrationHelper.OnConverterCreatedOrRemoved(notifications, _converterNotifications);

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// This explicit interface implementation returns the runtime type of the strategy.
    /// </summary>
    Type? IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
