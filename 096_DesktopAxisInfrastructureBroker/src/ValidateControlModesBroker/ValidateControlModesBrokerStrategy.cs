/*
 * Supplies control-mode validation for one axis. It gathers control-mode providers for the axis's
 * motor, converter and control unit, plus the selected mode and the extra-low-voltage flag. It
 * also keeps observer registrations in step with the objects attached to the axis, registering on
 * the axis, motor, converter, control-electronics group and project group. When Notify sees motor,
 * converter or project changes, it drops the old registration, registers on the current object and
 * then raises InputChanged. _motorId and _converter record the current targets and are read by
 * IsCalculationNecessary, so RegisterForEvents must run first for them to count.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.ApplicationServices.VS_ValidateControlModes;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.Broker.ValidateControlModesBroker;

public class ValidateControlModesBrokerStrategy : IBrokerStrategy<ValidateControlModesInput, ValidateControlModesResult>, IChangeNotifiable
{
    private readonly IProject _project;
    private readonly IChangeObserver _changeObserver;
    private readonly IAxis _axis;
    /// <summary>
    /// These three fields record the objects currently registered on, so that each one can later be
    /// unregistered and replaced.
    /// </summary>
    private IConverter _converter;
    private string _motorId;
    private string _ceGroupId;
    /// <summary>
    /// Registered under the axis id. 20005 also makes Notify re-register on the converter.
    /// </summary>
    private readonly HashSet<int> _axisNotifications
        = new()
        {
            20014,
            20005,
            20017,
            20018
        };

    /// <summary>
    /// Also registered under the axis id; any of these ids makes Notify re-register on the motor.
    /// </summary>
    private readonly HashSet<int> _motorCreatedOrRemovedNotifications
        = new()
        {
            20001,
            20002,
            20013,
        };
    
    /// <summary>
    /// Registered under the current motor's id.
    /// </summary>
    private readonly HashSet<int> _motorNotifications
        = new()
        {
            30000,
            31000
        };

    /// <summary>
    /// Registered under the current converter's id.
    /// </summary>
    private readonly HashSet<int> _converterNotifications
        = new()
        {
            40003
        };

    /// <summary>
    /// Registered under the id of the control-electronics group that owns the axis's control unit.
    /// </summary>
    private readonly HashSet<int> _controlElectronicsGroupNotifications
        = new()
        {
            90001,
            90000
        };

    /// <summary>
    /// These ids are merged with _controlElectronicsNotifications into one set under the project
    /// group id, and either one triggers re-registration on the group.
    /// </summary>
    private readonly HashSet<int> _projectNotifications
        = new()
        {
            15012
        };

    private readonly HashSet<int> _controlElectronicsNotifications
        = new()
        {
            15000
        };

    private readonly IMotorControlModeProviderForAxisFactory _motorControlModeProviderForAxisFactory;
    private readonly IConverterForAxisFactory _converterControlModeProviderForAxisFactory;
    private readonly ICuDataForAxisFactory _cuControlModeProviderForAxisFactory;

    public ValidateControlModesBrokerStrategy(IProject project, IAxis axis,
        IMotorControlModeProviderForAxisFactory motorControlModeProviderForAxisFactory,
        IConverterForAxisFactory converterControlModeProviderForAxisFactory,
        ICuDataForAxisFactory cuControlModeProviderForAxisFactory,
        IChangeObserver changeObserver)
    {
        _project = project;
        _axis = axis;
        _motorControlModeProviderForAxisFactory = motorControlModeProviderForAxisFactory;
        _converterControlModeProviderForAxisFactory = converterControlModeProviderForAxisFactory;
        _cuControlModeProviderForAxisFactory = cuControlModeProviderForAxisFactory;
        _changeObserver = changeObserver;
    }

    public event EventHandler InputChanged;

    public void RegisterForEvents()
    {
        // Both axis sets are registered under the axis id; HandleAxisChanges later tells them
        // apart by intersecting the ids.
        _changeObserver.Register(this, _axis.Id, _axisNotifications);
        _changeObserver.Register(this, _axis.Id, _motorCreatedOrRemovedNotifications);

        RegisterEventsOnMotor();
        RegisterEventsOnConverter();
        RegisterEventsOnControlElectronicsGroup();
        RegisterEventsOnProject();
    }

    public void UnregisterFromEvents()
    {
        // Removes every registration of this instance in one call instead of going object by
        // object.
        _changeObserver.UnRegisterAll(this);
    }

    private void RegisterEventsOnMotor()
    {
        // Overwritten even when blank, so once the motor is removed IsCalculationNecessary no
        // longer counts it.
        _motorId = _axis.GetMotorId();
        if (!string.IsNullOrWhiteSpace(_motorId))
        {
            _changeObserver.Register(this, _motorId, _motorNotifications);
        }
    }

    private void RegisterEventsOnConverter()
    {
        // With no converter, _converter keeps its previous value; on the re-register path that
        // value was just set to null.
        if (_axis.GetConverter() is not { } converter)
        {
            return;
        }

        _converter = converter;
        _changeObserver?.Register(this, _converter.Id, _converterNotifications);
    }

    private void RegisterEventsOnProject()
    {
        _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications.Concat(_controlElectronicsNotifications).ToHashSet());
    }

    private void RegisterEventsOnControlElectronicsGroup()
    {
        // Two-step lookup: first the control unit assigned to the axis, then its parent group. If
        // either is missing, nothing is registered and _ceGroupId stays as it was.
        if (_project.ControlElectronics.GetControlUnit(_axis.GetAssignedControlUnitId()) is not { } controlUnit)
        {
            return;
        }

        if (_project.ControlElectronics.GetControlElectronics(controlUnit.ParentId) is not { } ceGroup)
        {
            return;
        }

        // The group is registered at start-up and re-registered when a 15012 or 15000 project
        // notification arrives.
        _changeObserver.Register(this, ceGroup.Id, _controlElectronicsGroupNotifications);
        // Recorded so that UnRegisterEventsOnControlElectronicsGroup can target this group later.
        _ceGroupId = ceGroup.Id;
    }

    private void UnRegisterEventsOnMotor()
    {
        if (string.IsNullOrWhiteSpace(_motorId))
        {
            return;
        }

        _changeObserver.UnRegister(this, _motorId);
        _motorId = null;
    }

    private void UnRegisterEventsOnConverter()
    {
        if (_converter is null)
        {
            return;
        }

        _changeObserver?.UnRegister(this, _converter.Id);
        _converter = null;
    }

    private void UnRegisterEventsOnControlElectronicsGroup()
    {
        // Unregisters whatever id was recorded, then clears it before the group is looked up
        // again.
        _changeObserver.UnRegister(this, _ceGroupId);
        _ceGroupId = null;
    }

    public bool IsCalculationNecessary()
    {
        // Example: an axis with no motor, no converter and an internal motor module gives true;
        // the same axis without an internal module gives false.
        return _axis is not null
               && (!string.IsNullOrWhiteSpace(_motorId)
                   || _converter is not null
                   || _axis.IsMotorModuleInternal());
    }

    public ValidateControlModesInput GetInputData()
    {
        // The motor and converter providers are keyed by the axis id, the control-unit provider by
        // the assigned control-unit id.
        var motorControlModeProviderForAxis = _motorControlModeProviderForAxisFactory.Create(_axis.Id);
        var converterControlModeProviderForAxis = _converterControlModeProviderForAxisFactory.GetControlModeProvider(_axis.Id);
        var cuInformationForAxis = _cuControlModeProviderForAxisFactory.GetControlModeProvider(_axis.GetAssignedControlUnitId());

        return new ValidateControlModesInput
        {
            IsExtraLowVoltageSupplySystem = _axis.IsAxis4ExtraLowVoltageSupplySystem(),
            MotorControlModeProvider = motorControlModeProviderForAxis,
            ConverterControlModeProvider = converterControlModeProviderForAxis,
            ControlUnitControlModeProvider = cuInformationForAxis,
            SelectedControlMode = _axis.GetSelectedControlMode()
        };
    }

    public ValidationState GetStateOfInputs()
    {
        // Always Done, so readiness of the inputs is never what blocks validation.
        return ValidationState.Done;
    }

    public void SetValidationState(ValidationState validationState)
    {
        _axis.SetControlModesValidationState(validationState);
    }

    public void SetValidationResult(ValidateControlModesResult result)
    {
        _axis.SetControlModesValidationResult(result);
    }

    public void DeleteValidationResult()
    {
        _axis.DeleteControlModesValidationResult();
    }

    public void DeleteValidationState()
    {
        _axis.DeleteControlModesValidationState();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // FirstOrDefault yields null when no container matches the axis id, and HandleAxisChanges
        // returns early on null.
        var notificationContainerAxis = notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _axis.Id);
        HandleAxisChanges(notificationContainerAxis);

        // Project changes are handled after axis changes, and both are handled before the event is
        // raised, so listeners read inputs with the registrations already updated.
        var notificationContainerProject = notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _project.GetProjectGroupId());
        HandleProjectChanges(notificationContainerProject);

        // Raised on every delivery, including one that caused no re-registration.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications is null)
        {
            return;
        }

        // Example: ids {20002, 20017} intersect on 20002 and trigger motor re-registration;
        // {20017} alone does not.
        if (occurredNotifications.GetNotificationIds()
            .Intersect(_motorCreatedOrRemovedNotifications)
            .Any())
        {
            OnMotorCreatedOrRemoved();
        }

        // 20005 is also in _axisNotifications, which is how it reaches this check.
        if (occurredNotifications.GetNotificationIds()
            .Contains(20005))
        {
            OnConverterCreatedOrRemoved();
        }
    }

    private void HandleProjectChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications is null)
        {
            return;
        }

        // Either project-group id alone is enough to refresh the group registration.
        if (occurredNotifications.GetNotificationIds()
                .Contains(15012)
            || occurredNotifications.GetNotificationIds()
                .Contains(15000))
        {
            OnProjectCreatedOrRemoved();
        }
    }

    private void OnProjectCreatedOrRemoved()
    {
        // The old group is released before the lookup, so a changed control unit does not leave
        // the previous group registered.
        UnRegisterEventsOnControlElectronicsGroup();
        RegisterEventsOnControlElectronicsGroup();
    }

    private void OnConverterCreatedOrRemoved()
    {
        // Release-then-register, so Notify moves the registration to whatever converter the axis
        // now has, or to none.
        UnRegisterEventsOnConverter();
        RegisterEventsOnConverter();
    }

    private void OnMotorCreatedOrRemoved()
    {
        // Release-then-register, so _motorId ends up as the axis's current motor id, or blank if
        // it has none.
        UnRegisterEventsOnMotor();
        RegisterEventsOnMotor();
    }

    Type IChangeNotifiable.GetType()
    {
        // The call resolves to object.GetType, so this explicit member returns the runtime type
        // without recursing.
        return GetType();
    }
}
