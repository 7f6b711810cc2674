/*
 * Gathers, for each axis assigned to a control unit, the motor, converter and control unit control
 * mode providers plus the axis's selected mode as input for a control mode validation, and stores
 * or deletes the resulting state and flags on the control unit adapter. A list of assigned axis
 * ids, seeded in the constructor, drives change-observer subscriptions on each axis, alongside
 * subscriptions on the control unit and its parent control electronics. Subscriptions start only
 * once RegisterForEvents is called. Notify keeps the axis list and its subscriptions in step with
 * assignment notifications, then raises InputChanged so the input is gathered again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.ApplicationServices.VS_ControlModeValidation;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.Infrastructure.Broker.AxisControlModeValidation;

public class ValidateAxisControlModeBrokerStrategy : IBrokerStrategy<ValidateAxisControlModeInput,ValidateAxisControlModeResult>, IChangeNotifiable
{
    /// <summary>
    /// Serves twice: as the only notification watched on the control unit, and as the filter
    /// HandleAssignmentChanges uses to pick assignment changes out of incoming notifications.
    /// </summary>
    private const int AssignmentsChangedAxisNotificationId = 90101;

    private readonly IProject _project;
    private readonly IControlUnitAdapter _controlUnitAdapter;
    private readonly IMotorControlModeProviderForAxisFactory _motorControlModeProviderForAxisFactory;
    private readonly IConverterForAxisFactory _converterControlModeProviderForAxisFactory;
    private readonly ICuDataForAxisFactory _cuDataForAxisFactory;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// Ids of axes currently subscribed to; every Add or Remove here is paired with a matching axis
    /// registration or unregistration.
    /// </summary>
    private readonly List<string> _assignedAxisIds;


    #region IBrokerStrategy

    public event EventHandler? InputChanged;

    #endregion

    #region ChangeNotifiable

    /// <summary>
    /// Registered per assigned axis; any of these in Notify raises InputChanged.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new()
    {
        20014,
        20015,
        20001,
        20002,
        20005
    };

    private readonly HashSet<int> _controlUnitNotifications = new()
    {        
        AssignmentsChangedAxisNotificationId,
    };

    private readonly HashSet<int> _controlElectronicsGroupNotifications = new()
    {
        90000
    };

    #endregion

    public ValidateAxisControlModeBrokerStrategy(IProject project,
        IControlUnitAdapter controlUnitAdapter,
        IMotorControlModeProviderForAxisFactory motorControlModeProviderForAxisFactory,
        IConverterForAxisFactory converterControlModeProviderForAxisFactory,
        ICuDataForAxisFactory cuDataForAxisFactory,
        IChangeObserver changeObserver)
    {
        _project = project;
        _controlUnitAdapter = controlUnitAdapter;
        _motorControlModeProviderForAxisFactory = motorControlModeProviderForAxisFactory;
        _converterControlModeProviderForAxisFactory = converterControlModeProviderForAxisFactory;
        _cuDataForAxisFactory = cuDataForAxisFactory;
        _changeObserver = changeObserver;
        // With a null adapter the list starts empty instead of throwing here.
        _assignedAxisIds = _controlUnitAdapter?
            .GetAxisPropertyContainers()
            .Select(x => x.ItemId)
            .ToList() ?? new List<string>();
    }

    public void RegisterForEvents()
    {
        // Control unit and group subscriptions come first, then one subscription per axis id known
        // at construction.
        _changeObserver.Register(this, _controlUnitAdapter.Id, _controlUnitNotifications);
        RegisterEventsOnControlElectronicsGroup();

        foreach (var axisId in _assignedAxisIds)
        {
            RegisterForAxis(axisId);
        }
    }

    private void RegisterEventsOnControlElectronicsGroup()
    {
        // A control unit without a parent id, or whose parent is not found below, gets no group
        // subscription and no error.
        if (string.IsNullOrWhiteSpace(_controlUnitAdapter.ParentId))
        {
            return;
        }

        var controlElectronics =
            _project.ControlElectronics.GetControlElectronics(_controlUnitAdapter.ParentId);
        if (controlElectronics == null)
        {
            return;
        }
        _changeObserver.Register(this, controlElectronics.Id, _controlElectronicsGroupNotifications);
    }

    public void UnregisterFromEvents()
    {
        // The id list is not cleared, so a later RegisterForEvents subscribes to the same axes
        // again.
        _changeObserver.UnRegisterAll(this);
    }

    private void RegisterForAxis(string axisId)
    {
        _changeObserver.Register(this, axisId, _axisNotifications);
    }

    private void UnregisterFromAxis(string axisId)
    {
        _changeObserver.UnRegister(this, axisId);
    }

    public bool IsCalculationNecessary()
    {
        return _controlUnitAdapter != null;
    }

    public ValidateAxisControlModeInput GetInputData()
    {
        // One control unit provider is shared by every entry built in the loop.
        var controlUnitControlModeProvider = _cuDataForAxisFactory.GetControlModeProvider(_controlUnitAdapter.Id);
        var axisPropertyContainers = _controlUnitAdapter.GetAxisPropertyContainers();
        var validationList = new List<ValidateControlModesInput>();

        foreach (var axisPropertyContainer in axisPropertyContainers)
        {
            var axis = _project.GetAxis(axisPropertyContainer.ItemId);
            // Axes the project cannot resolve are skipped, so three containers with one unknown
            // axis give two inputs.
            if (axis == null)
            {
                continue;
            }
            var motorControlModeProvider = _motorControlModeProviderForAxisFactory
                .Create(axis.Id);
            var converterControlModeProvider =
                _converterControlModeProviderForAxisFactory.GetControlModeProvider(axis.Id);

            var validationInput = new ValidateControlModesInput
            {
                MotorControlModeProvider = motorControlModeProvider,
                ConverterControlModeProvider = converterControlModeProvider,
                ControlUnitControlModeProvider = controlUnitControlModeProvider,
                SelectedControlMode = axis.GetSelectedControlMode()
            };

            validationList.Add(validationInput);
        }

        return new ValidateAxisControlModeInput(validationList);
    }

    public ValidationState GetStateOfInputs()
    {
        // This always reports Failed, so the inputs are never treated as already valid.
        return ValidationState.Failed;
    }

    public void SetValidationState(ValidationState validationState)
    {
        _controlUnitAdapter.SaveAxisControlModeValidationState(validationState);
    }

    public void SetValidationResult(ValidateAxisControlModeResult result)
    {
        // A null result leaves the stored flags untouched.
        if (result != null)
        {
            _controlUnitAdapter.SaveAxisControlModeValidationResult(result.AxisControlModeValidationFlags);
        }
    }

    public void DeleteValidationResult()
    {
        _controlUnitAdapter.DeleteAxisControlModeValidationResult();
    }

    public void DeleteValidationState()
    {
        _controlUnitAdapter.DeleteAxisControlModeValidationState();
    }


    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Runs first so axis subscriptions and the id list are updated before the change checks;
        // it raises InputChanged on its own, so one call can raise the event twice.
        HandleAssignmentChanges(notifications);

        var controlElectronicsGroupChanged =
            notifications.ContainsAnyNotifications(_controlElectronicsGroupNotifications.ToArray());

        var axisChanged = notifications.ContainsAnyNotifications(_axisNotifications.ToArray());

        if (controlElectronicsGroupChanged || axisChanged)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void HandleAssignmentChanges(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Flattens the notifications of every occurred set and keeps only those with the
        // assignment id.
        var assignmentChanges = notifications
            .SelectMany(x => x.GetNotifications()
                .Where(n => n.NotificationId == AssignmentsChangedAxisNotificationId))
            .ToArray();
        if (!assignmentChanges.Any())
        {
            return;
        }

        // Lazy query; it is evaluated when the intersection below is enumerated.
        var notAssignedAxesIds = assignmentChanges
            .Where(x => x.AdditionalInfo != null)
            .SelectMany(x => x.AdditionalInfo.ObjectExistenceChanges
                .Where(c => c.ChangeType == ObjectChangeType.Deleted))
            .Select(x => x.ChangedObjectId);

        // Intersect yields each id once and only ids that were being tracked, so deletions of
        // unknown axes do nothing.
        var notAssignedAxesWhichWasValid = _assignedAxisIds.Intersect(notAssignedAxesIds);

        // ToArray materialises the lazy intersection, which reads _assignedAxisIds, before Remove
        // changes that list; without it enumeration would fail on a modified collection.
        foreach (var axisId in notAssignedAxesWhichWasValid.ToArray())
        {
            UnregisterFromAxis(axisId);
            _assignedAxisIds.Remove(axisId);
        }

        var assignedAxesIds = assignmentChanges
            .Where(x => x.AdditionalInfo != null)
            .SelectMany(x => x.AdditionalInfo.ObjectExistenceChanges
                .Where(c => c.ChangeType == ObjectChangeType.Created))
            .Select(x => x.ChangedObjectId);

        foreach (var axisId in assignedAxesIds)
        {
            // Created ids the project cannot resolve are neither subscribed nor added to the list.
            var axis = _project.GetAxis(axisId);
            if (axis != null)
            {
                RegisterForAxis(axisId);
                _assignedAxisIds.Add(axisId);
            }
        }

        // Raised whenever any assignment notification arrives, even if no id was added or removed.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Explicit interface member that forwards to the runtime type of the instance.
    /// </summary>
    Type IChangeNotifiable.GetType() => GetType();
}
