/*
 * Supplies a control unit validation with its input data and writes results and state back through
 * the control unit adapter. It also keeps change-observer registrations in step with the devices
 * assigned to that unit. RegisterForEvents subscribes to the project and to the control unit
 * itself. It also subscribes to each assigned axis with its motor module, frequency converter and
 * motor, to each assigned line module, and, for CU3x0 units, to the control electronics group.
 * Notify takes each batch of notifications, adjusts those registrations for assignment, creation,
 * removal and type changes, and then raises InputChanged. The _axes, _lineModules and
 * _axisWithMotorIds collections record what is registered, so nothing is registered twice and
 * UnregisterFromEvents knows what to release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.ApplicationServices.VS_ControlUnitValidation;
using Shared.CE.DomainModel.Validation;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.Infrastructure.Broker.ValidationBroker;

public sealed class ValidateControlUnitBrokerStrategy : IBrokerStrategy<ControlUnitValidationInput, ControlUnitValidationResult>, IChangeNotifiable
{
    /// <summary>
    /// Both IDs are also in _controlUnitNotifications, so the registration on the control unit's
    /// own ID is what delivers them to Notify.
    /// </summary>
    private const int _drivesAssignmentUpdatedId = 90101;
    private const int _controlUnitTypeChangedId = 90105;

    private readonly IControlUnitAdapter _controlUnitAdapter;
    private readonly IReadOnlyProject _project;
    private readonly ICuValidationDataFactory _cuValidationDataFactory;
    private readonly ICpuValidationDataFactory _cpuValidationDataFactory;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// Maps an axis ID to the motor ID registered for it. Motor deletions are handled by axis ID,
    /// so this map supplies which motor to release. An axis holds at most one entry, so a second
    /// motor for the same axis is ignored until the first is removed.
    /// </summary>
    private readonly Dictionary<string, string> _axisWithMotorIds = new();
    /// <summary>
    /// Axes and line modules already registered. Checked to skip duplicate registration and walked
    /// by UnregisterFromEvents.
    /// </summary>
    private readonly HashSet<IReadOnlyAxis> _axes;
    private readonly HashSet<IReadOnlyLineModule> _lineModules;
    /// <summary>
    /// Set once in the constructor from the control unit's parent ID and never reassigned, as it is
    /// readonly. It is null when the project is null; otherwise it holds whatever
    /// GetControlElectronics returns.
    /// </summary>
    private readonly IControlElectronicsGroup? _controlElectronicsGroup;

    /// <summary>
    /// Each set is passed to Register for one kind of object. An axis ID receives five of them. The
    /// motor module, frequency converter and line module sets share 40003.
    /// </summary>
    private readonly HashSet<int> _projectNotifications = new() { 15026 };
    private readonly HashSet<int> _ceGroupNotifications = new() { 90000, 90002 };
    private readonly HashSet<int> _cableNotifications = new() { 50001 };
    private readonly HashSet<int> _axisNotifications = new() { 20014, 20009, 20110, 20017 };
    private readonly HashSet<int> _motorCreatedOrRemovedNotifications = new() { 20013, 20001, 20002 };
    private readonly HashSet<int> _motorNotifications = new() { 31000, 10009 };
    private readonly HashSet<int> _motorModuleCreatedOrRemovedNotifications = new() { 20004 };
    private readonly HashSet<int> _freqConvCreatedOrRemovedNotifications = new() { 20003 };
    private readonly HashSet<int> _momoNotifications = new() { 40003, 40007, 40006 };
    private readonly HashSet<int> _freqConvNotifications = new() { 40003, 40005 };
    private readonly HashSet<int> _lineModuleNotifications = new() { 40003, 40006, 40012 };
    private readonly HashSet<int> _controlUnitNotifications = new() { 90101, 90102, 90103, 90104, 90105, 90110 };

    public ValidateControlUnitBrokerStrategy(
        IChangeObserver changeObserver,
        IControlUnitAdapter controlUnitAdapter,
        IReadOnlyProject project,
        ICuValidationDataFactory cuValidationDataFactory,
        ICpuValidationDataFactory cpuValidationDataFactory)
    {
        _changeObserver = changeObserver;
        _controlUnitAdapter = controlUnitAdapter;
        _project = project;
        _cuValidationDataFactory = cuValidationDataFactory;
        _cpuValidationDataFactory = cpuValidationDataFactory;
        // With a null project the null-conditional chain yields a null group instead of throwing.
        // With a null adapter, a null ID is passed to GetControlElectronics.
        _controlElectronicsGroup = _project?.ControlElectronics.GetControlElectronics(_controlUnitAdapter?.ParentId);

        _axes = new HashSet<IReadOnlyAxis>();
        _lineModules    = new HashSet<IReadOnlyLineModule>();
    }

    public ControlUnitValidationInput GetInputData()
    {
        // CU data is keyed by the control unit's own ID and CPU data by its parent ID, which
        // IsCalculationNecessary requires to be non-empty.
        var cuValidationData = _cuValidationDataFactory.Create(_controlUnitAdapter.Id);
        var cpuValidationData = _cpuValidationDataFactory.Create(_controlUnitAdapter.ParentId);
        var driveCliqHubCount = _controlUnitAdapter.DriveCliq.Hub.GetHubs().Count;

        return new ControlUnitValidationInput
        {
            CuValidationData = cuValidationData,
            CpuValidationData = cpuValidationData,
            DriveCliqHubCount = driveCliqHubCount
        };
    }

    public void SetValidationResult(ControlUnitValidationResult result)
    {
        // A null result makes no save call, so whatever the adapter already holds stays as it is.
        if (result is null)
        {
            return;
        }

        _controlUnitAdapter.SaveValidationResult(
            result.AssignmentValidationData,
            result.TerminalModuleValidationData,
            result.CoupledDrivesValidationData,
            result.Utilization,
            result.HasConfig,
            result.ConfigurationStatus);
    }

    public void SetValidationState(ValidationState validationState)
    {
        _controlUnitAdapter.SaveValidationState(validationState);
    }

    public ValidationState GetStateOfInputs()
    {
        // Results are stored even if value to validate is not set.
        return ValidationState.Done;
    }

    public Boolean IsCalculationNecessary()
    {
        // False when there is no adapter or the unit has no parent ID, the same ID GetInputData
        // passes to the CPU data factory.
        return _controlUnitAdapter != null && !string.IsNullOrEmpty(_controlUnitAdapter.ParentId);
    }

    public event EventHandler InputChanged;

    public void RegisterForEvents()
    {
        // Axes are found by each container's ItemId. A lookup that returns null is skipped by
        // RegisterForRelevantAxisNotifications.
        var axisPropertyContainers = _controlUnitAdapter.GetAxisPropertyContainers();
        foreach (var containers in axisPropertyContainers)
        {
            var axis = _project.GetAxis(containers.ItemId);
            RegisterForRelevantAxisNotifications(axis);
        }

        // Line modules are matched rather than looked up directly. Every line module of every DC
        // link is collected once, and each container's ItemId is compared against that array. No
        // match gives null, which is skipped.
        var dcLinksInProject = _project
            .GetDCLinksInProject()
            .SelectMany(x => x.GetLineModules())
            .ToArray();
        var lineModulePropertyContainers = _controlUnitAdapter.GetLineModulePropertyContainers();
        foreach (var lineModulePropertyContainer in lineModulePropertyContainers)
        {
            var lineModule = dcLinksInProject.FirstOrDefault(x => x.Id == lineModulePropertyContainer.ItemId);
            RegisterForRelevantLineModuleNotifications(lineModule);
        }

        // Project and control unit registrations are made whatever the type. The control unit set
        // carries the assignment and type-change IDs that Notify reacts to.
        _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
        _changeObserver.Register(this, _controlUnitAdapter.Id, _controlUnitNotifications);

        var controlUnitType = _controlUnitAdapter.GetControlUnitType();
        // Only CU3x0 units watch their control electronics group. HandleControlUnitTypeChange
        // keeps this in step when the type changes.
        if (controlUnitType == ControlUnitType.CU3x0)
        {
            RegisterForRelevantControlElectronicsGroupNotifications();
        }
    }

    public void UnregisterFromEvents()
    {
        // The group is released whatever the current type. The call does nothing when no group was
        // resolved.
        UnregisterForRelevantControlElectronicsGroupNotifications();

        foreach (var axis in _axes)
        {
            UnregisterFromRelevantAxisNotifications(axis);
        }

        foreach (var lineModule in _lineModules)
        {
            UnregisterFromRelevantLineModuleNotifications(lineModule);
        }

        _changeObserver.UnRegister(this, _project.GetProjectGroupId());
        _changeObserver.UnRegister(this, _controlUnitAdapter.Id);
    }

    private void OnAxisAssigned(string targetDeviceId)
    {
        var assignedAxis = _project.GetAxis(targetDeviceId);
        RegisterForRelevantAxisNotifications(assignedAxis);
    }

    private void OnAxisUnassigned(string targetDeviceId)
    {
        // Only axes already registered here are searched. An ID that was never registered, or that
        // belongs to a line module, gives null and nothing is released.
        var unassignedAxis = _axes.FirstOrDefault(x => x.Id == targetDeviceId);
        UnregisterFromRelevantAxisNotifications(unassignedAxis);

        if (unassignedAxis is not null)
        {
            _changeObserver.UnRegister(this, unassignedAxis.Id);
        }
    }

    private void OnLineModuleAssigned(string targetDeviceId)
    {
        // Every line module in the project is searched. An ID that belongs to an axis finds
        // nothing, and the call returns early.
        var assignedLineModule = _project
            .GetDCLinksInProject()
            .SelectMany(x => x.GetLineModules())
            .FirstOrDefault(x => x.Id == targetDeviceId);
        RegisterForRelevantLineModuleNotifications(assignedLineModule);
    }

    private void OnLineModuleUnassigned(string targetDeviceId)
    {
        var unassignedLineModule = _lineModules.FirstOrDefault(x => x.Id == targetDeviceId);
        UnregisterFromRelevantLineModuleNotifications(unassignedLineModule);
    }

    private void RegisterForRelevantAxisNotifications(IReadOnlyAxis axis)
    {
        // An axis already in _axes is left as is, so its motor module, converter and motor are not
        // registered a second time.
        if (axis == null || _axes.Contains(axis))
        {
            return;
        }

        _changeObserver.Register(this, axis.Id, _axisNotifications);
        _changeObserver.Register(this, axis.Id, _cableNotifications);
        _changeObserver.Register(this, axis.Id, _motorCreatedOrRemovedNotifications);
        _changeObserver.Register(this, axis.Id, _motorModuleCreatedOrRemovedNotifications);
        _changeObserver.Register(this, axis.Id, _freqConvCreatedOrRemovedNotifications);

        // Only the motor module and converter present at this moment are registered. Later ones
        // arrive through HandleMotorModuleCreateOrRemove and
        // HandleFrequencyConverterCreatedOrRemoved.
        var momo = axis.GetMotorModule();
        if (momo is not null)
        {
            RegisterForRelevantMomoNotifications(momo.Id);
        }

        var infeed = axis.GetFrequencyConverter();
        if (infeed is not null)
        {
            RegisterForRelevantFreqConvNotifications(infeed.Id);
        }

        RegisterForRelevantMotorNotifications(axis.Id, axis.GetMotorId());

        // Added only after every registration above has run.
        _axes.Add(axis);
    }

    private void UnregisterFromRelevantAxisNotifications(IReadOnlyAxis axis)
    {
        if (axis is null)
        {
            return;
        }

        // One UnRegister on the axis ID is the only call made for all five sets registered on it.
        _changeObserver.UnRegister(this, axis.Id);

        var momo = axis.GetMotorModule();
        if (momo is not null)
        {
            UnregisterFromRelevantMomoNotifications(momo.Id);
        }

        var infeed = axis.GetFrequencyConverter();
        if (infeed is not null)
        {
            UnregisterFromRelevantFreqConvNotifications(infeed.Id);
        }

        // The motor is released through the map, not through the axis. The motor that was
        // registered is therefore the one released, even if the axis now reports another.
        UnregisterFromRelevantMotorNotifications(axis.Id);

        _axes.Remove(axis);
    }

    private void RegisterForRelevantMomoNotifications(string momoId)
    {
        if (string.IsNullOrEmpty(momoId))
        {
            return;
        }

        _changeObserver.Register(this, momoId, _momoNotifications);
    }

    private void UnregisterFromRelevantMomoNotifications(string momoId)
    {
        if (string.IsNullOrEmpty(momoId))
        {
            return;
        }

        _changeObserver.UnRegister(this, momoId);
    }

    private void RegisterForRelevantFreqConvNotifications(string freqConvId)
    {
        if (string.IsNullOrEmpty(freqConvId))
        {
            return;
        }

        _changeObserver.Register(this, freqConvId, _freqConvNotifications);
    }

    private void UnregisterFromRelevantFreqConvNotifications(string freqConvId)
    {
        if (string.IsNullOrEmpty(freqConvId))
        {
            return;
        }

        _changeObserver.UnRegister(this, freqConvId);
    }

    private void RegisterForRelevantMotorNotifications(string axisId, string motorId)
    {
        // Whitespace-only IDs are rejected as well as null or empty ones. If the axis already has
        // a motor entry, the new motor ID is ignored.
        if (string.IsNullOrWhiteSpace(axisId) || string.IsNullOrWhiteSpace(motorId) || _axisWithMotorIds.ContainsKey(axisId))
        {
            return;
        }

        _changeObserver.Register(this, motorId, _motorNotifications);
        _axisWithMotorIds.Add(axisId, motorId);
    }

    private void UnregisterFromRelevantMotorNotifications(string axisId)
    {
        // TryGetValue supplies the motor ID stored at registration. An axis with no entry does
        // nothing.
        if (string.IsNullOrWhiteSpace(axisId) || !_axisWithMotorIds.TryGetValue(axisId, out var motorId))
        {
            return;
        }

        _changeObserver.UnRegister(this, motorId);
        _axisWithMotorIds.Remove(axisId);
    }

    private void RegisterForRelevantLineModuleNotifications(IReadOnlyLineModule lineModule)
    {
        // A null line module, or one already registered, is skipped, so each line module is
        // registered once.
        if (lineModule == null || _lineModules.Contains(lineModule))
        {
            return;
        }

        _changeObserver.Register(this, lineModule.Id, _lineModuleNotifications);

        _lineModules.Add(lineModule);
    }

    private void UnregisterFromRelevantLineModuleNotifications(IReadOnlyLineModule lineModule)
    {
        if (lineModule is null)
        {
            return;
        }

        _changeObserver.UnRegister(this, lineModule.Id);

        _lineModules.Remove(lineModule);
    }

    private void RegisterForRelevantControlElectronicsGroupNotifications()
    {
        if (_controlElectronicsGroup is null)
        {
            return;
        }

        _changeObserver.Register(this, _controlElectronicsGroup.Id, _ceGroupNotifications);
    }

    private void UnregisterForRelevantControlElectronicsGroupNotifications()
    {
        if (_controlElectronicsGroup is not null)
        {
            _changeObserver.UnRegister(this, _controlElectronicsGroup.Id);
        }
    }

    public void DeleteValidationResult()
    {
        _controlUnitAdapter.DeleteValidationResults();
    }

    public void DeleteValidationState()
    {
        _controlUnitAdapter.DeleteValidationState();
    }

    /// <summary>
    /// All registration changes are made before InputChanged fires. The event fires for every
    /// batch, including one that matched none of the handlers.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleMotorCreationOrRemoval(notifications);
        HandleMotorModuleCreateOrRemove(notifications);
        HandleFrequencyConverterCreatedOrRemoved(notifications);
        HandleControlUnitAssignment(notifications);
        HandleControlUnitTypeChange(notifications);

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void HandleControlUnitTypeChange(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Acts only on a type-change notification raised by this control unit's own ID. The type
        // is then read fresh from the adapter, not from the notification.
        var type = notifications
            .Where(n => n.GetNotificationIds().Any(notification => notification == _controlUnitTypeChangedId))
            .FirstOrDefault(n => n.ObjectId == _controlUnitAdapter.Id);
        if (type is null)
        {
            return;
        }

        var controlUnitType = _controlUnitAdapter.GetControlUnitType();
        if (controlUnitType == ControlUnitType.CU3x0)
        {
            RegisterForRelevantControlElectronicsGroupNotifications();
        }
        else
        {
            UnregisterForRelevantControlElectronicsGroupNotifications();
        }
    }

    private void HandleControlUnitAssignment(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Each notification carrying the assignment ID is flattened to the existence changes in
        // its non-null AdditionalInfo. ToList fixes the result, so the two passes below reuse it
        // instead of re-running the query.
        var assignChanges = notifications
            .Where(n => n.GetNotificationIds().Any(notification => notification == _drivesAssignmentUpdatedId))
            .Select(n => new
            {
                ObjectId = n.ObjectId,
                ExistenceChanges = n
                    .GetNotifications()
                    .Select(x => x.AdditionalInfo)
                    .Where(x => x is not null)
                    .SelectMany(x => x.ObjectExistenceChanges)
            })
            .ToList();

        var unassignChangedAxes = assignChanges
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Deleted)
                .Select(x => x.ChangedObjectId));

        // Each deleted ID is passed to both the axis and the line module handler. The one whose
        // lookup misses gets null and returns early. Deletions run before creations, so an ID
        // deleted and created in one batch ends up registered.
        foreach (var unassignedAxis in unassignChangedAxes)
        {
            OnAxisUnassigned(unassignedAxis);
            OnLineModuleUnassigned(unassignedAxis);
        }

        var assignedAxes = assignChanges
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Created)
                .Select(x => x.ChangedObjectId));

        foreach (var changedAxis in assignedAxes)
        {
            OnAxisAssigned(changedAxis);
            OnLineModuleAssigned(changedAxis);
        }
    }

    private void HandleMotorModuleCreateOrRemove(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The same flattening as for assignments, but selected by the motor module creation and
        // removal set.
        var creationOrRemovalChanges = notifications
            .Where(n => n.GetNotificationIds().Any(notification => _motorModuleCreatedOrRemovedNotifications.Contains(notification)))
            .Select(n => new
            {
                ObjectId = n.ObjectId,
                ExistenceChanges = n
                    .GetNotifications()
                    .Select(x => x.AdditionalInfo)
                    .Where(x => x is not null)
                    .SelectMany(x => x.ObjectExistenceChanges)
            })
            .ToList();

        var removedOrUnassignedMomos = creationOrRemovalChanges
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Deleted)
                .Select(x => x.ChangedObjectId));
        // Removals run before additions. If one batch deletes module A and creates A again, A ends
        // up registered.
        foreach (var momoId in removedOrUnassignedMomos)
        {
            UnregisterFromRelevantMomoNotifications(momoId);
        }

        var createdOrAssignedMomos = creationOrRemovalChanges
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Created)
                .Select(x => x.ChangedObjectId));
        foreach (var momoId in createdOrAssignedMomos)
        {
            RegisterForRelevantMomoNotifications(momoId);
        }
    }

    private void HandleFrequencyConverterCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications)
    {
        var creationOrRemovalChanges = notifications
            .Where(n => n.GetNotificationIds().Any(notification => _freqConvCreatedOrRemovedNotifications.Contains(notification)))
            .Select(n => new
            {
                ObjectId = n.ObjectId,
                ExistenceChanges = n
                    .GetNotifications()
                    .Select(x => x.AdditionalInfo)
                    .Where(x => x is not null)
                    .SelectMany(x => x.ObjectExistenceChanges)
            })
            .ToList();

        var removedOrUnassignedFreqConvs = creationOrRemovalChanges
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Deleted)
                .Select(x => x.ChangedObjectId));
        // Same order as for motor modules: an ID removed and re-created in one batch ends up
        // registered.
        foreach (var freqConvId in removedOrUnassignedFreqConvs)
        {
            UnregisterFromRelevantFreqConvNotifications(freqConvId);
        }

        var createdOrAssignedFreqConvs = creationOrRemovalChanges
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Created)
                .Select(x => x.ChangedObjectId));
        foreach (var freqConvId in createdOrAssignedFreqConvs)
        {
            RegisterForRelevantFreqConvNotifications(freqConvId);
        }
    }

    private void HandleMotorCreationOrRemoval(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The axis ID here is the notifying object's ID. The motor ID comes from each existence
        // change.
        var creationOrRemoval = notifications
            .Where(n => n.GetNotificationIds().Any(notification => _motorCreatedOrRemovedNotifications.Contains(notification)))
            .Select(n => new
            {
                AxisId = n.ObjectId,
                ExistenceChanges = n
                    .GetNotifications()
                    .Select(x => x.AdditionalInfo)
                    .Where(x => x is not null)
                    .SelectMany(x => x.ObjectExistenceChanges)
            })
            .ToList();

        var removedOrUnassignedMotors = creationOrRemoval
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Deleted)
                .Select(x => new { AxisId = change.AxisId, MotorId = x.ChangedObjectId }));
        // Only the axis ID is used to unregister; the map supplies which motor to release.
        // Deletions run first so a swap works. With axis X mapped to motor M1, a batch deleting M1
        // and creating M2 first drops X's entry and then registers M2. In the other order,
        // ContainsKey(X) would skip M2, and the deletion would then drop X's entry.
        foreach (var motor in removedOrUnassignedMotors)
        {
            UnregisterFromRelevantMotorNotifications(motor.AxisId);
        }

        var createdOrAssignedMotors = creationOrRemoval
            .SelectMany(change => change
                .ExistenceChanges
                .Where(c => c.ChangeType is ObjectChangeType.Created)
                .Select(x => new { AxisId = change.AxisId, MotorId = x.ChangedObjectId }));
        foreach (var motor in createdOrAssignedMotors)
        {
            RegisterForRelevantMotorNotifications(motor.AxisId, motor.MotorId);
        }
    }
}
