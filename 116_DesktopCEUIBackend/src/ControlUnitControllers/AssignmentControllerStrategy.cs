/*
 * Builds the input for an assignment search and keeps it current by subscribing itself to a change
 * observer for the project, its control electronics groups, DC links, axes, motor modules, line
 * modules and the control unit. GetInputData asks the collector for data from the control unit and
 * pairs it with the selected control unit id. When the observer calls Notify, the handlers add or
 * drop subscriptions for objects that were created or removed, then raise InputChanged. The search
 * service pushes its state and result back, which raise ServiceStateChanged and ResultChanged.
 * _axisMotorModules records which motor module was registered for each axis, so that removing an
 * axis also drops its motor module's subscription.
 */
#nullable enable
namespace Desktop.CE.UI.Backend.ControlUnitControllers;

using System;
using System.Linq;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.CE.UI.Backend.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.CE.ApplicationServices.SS_Assignment;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Controller strategy that collects the assignment input and tracks the changes that affect it.
/// </summary>
public sealed class AssignmentControllerStrategy : IAssignmentControllerStrategy, IChangeNotifiable
{
    private readonly IAssignmentDataCollector _assignmentDataCollector;
    private readonly IReadonlyControlUnitAdapter _controlUnit;
    private readonly IChangeObserver _changeObserver;
    private readonly IReadOnlyProject _project;
    /// <summary>
    /// Maps an axis id to the motor module id registered for it, holding at most one module per
    /// axis. RegisterMotorModule fills it, and UnregisterAxis and OnMotorModuleCreatedOrRemoved
    /// read and remove from it.
    /// </summary>
    private readonly Dictionary<string, string> _axisMotorModules;
    private AssignmentResult _result;

    /// <summary>
    /// The setter raises ResultChanged on every assignment, even when the same instance is assigned
    /// again.
    /// </summary>
    public AssignmentResult Result
    {
        get => _result;
        set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public event EventHandler? ResultChanged;
    public event EventHandler? InputChanged;
    public event EventHandler<SearchServiceState>? ServiceStateChanged;

    /// <summary>
    /// Notification id sets passed to the observer for each kind of object; the line module and
    /// motor module sets both contain 40003.
    /// </summary>
    private readonly HashSet<int> _controlUnitNotifications = [
        90109,
        90111
    ];
    private readonly HashSet<int> _projectNotifications = [
        15011,
        15024,
        15013
    ];
    private readonly HashSet<int> _controlElectronicsGroupNotifications = [
        90006,
        90004,
        90001,
        90005
    ];
    private readonly HashSet<int> _dcLinkNotifications = [
        80003,
        80001,
        80022,
        80031
    ];
    private readonly HashSet<int> _axisNotifications = [
        20004,
        20001,
        20002,
        20005,
        20007,
        20014
    ];
    private readonly HashSet<int> _lineModuleNotifications = [
        40002,
        40003,
        40012
    ];
    private readonly HashSet<int> _motorModuleNotifications = [
        40003
    ];

    /// <summary>
    /// Initializes a new instance of the <see cref="AssignmentControllerStrategy"/> class.
    /// </summary>
    /// <param name="assignmentDataCollector">The assignment collector.</param>
    /// <param name="controlUnit">the Control unit</param>
    /// <param name="changeObserver">our own ChangeObserver</param>
    /// <param name="project">The project data to extract required data for subsequent calculations</param>
    public AssignmentControllerStrategy(
        IAssignmentDataCollector assignmentDataCollector,
        IReadonlyControlUnitAdapter controlUnit,
        IChangeObserver changeObserver,
        IReadOnlyProject project)
    {
        _assignmentDataCollector = assignmentDataCollector;
        _controlUnit = controlUnit;
        _changeObserver = changeObserver;
        _project = project;
        _axisMotorModules = [];
        // Starting with an empty result means Result is never null before the first search
        // finishes.
        _result = new AssignmentResult();
    }

    /// <summary>
    /// The collector runs on each call, and ToArray takes a snapshot so that later changes to the
    /// control unit do not alter this input.
    /// </summary>
    public AssignmentInput GetInputData()
    {
        return new AssignmentInput(_assignmentDataCollector.Collect(_controlUnit).ToArray(),
            _controlUnit.GetSelectedControlUnitId());
    }

    /// <summary>
    /// Returns Valid on every call, whatever the collected input holds.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Valid;
    }

    /// <summary>
    /// Registers the project group, each control electronics group, each DC link with its first
    /// line module, each axis with its motor module when it has one, and finally the control unit.
    /// </summary>
    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);

        foreach (var ceGroup in _project.ControlElectronics.GetControlElectronicsGroups())
        {
            _changeObserver.Register(this, ceGroup.Id, _controlElectronicsGroupNotifications);
        }

        foreach (var dcLink in _project.GetDCLinksInProject())
        {
            RegisterDCLink(dcLink);
        }

        foreach (var axis in _project.GetAxes())
        {
            RegisterAxis(axis.Id);

            var motorModule = axis.GetMotorModule();
            if (motorModule != null)
            {
                RegisterMotorModule(axis.Id, motorModule.Id);
            }
        }
        _changeObserver.Register(this, _controlUnit.Id, _controlUnitNotifications);
    }

    /// <summary>
    /// A null DC link is ignored. Only the first line module returned is subscribed, and a DC link
    /// without line modules gets only its own subscription.
    /// </summary>
    private void RegisterDCLink(IReadOnlyDCLink? dcLink)
    {
        if (dcLink == null)
        {
            return;
        }
        _changeObserver.Register(this, dcLink.Id, _dcLinkNotifications);
        var lineModule = dcLink.GetLineModules().FirstOrDefault();
        if (lineModule == null)
        {
            return;
        }
        _changeObserver.Register(this, lineModule.Id, _lineModuleNotifications);
    }

    private void RegisterAxis(string axisId)
    {
        _changeObserver.Register(this, axisId, _axisNotifications);
    }

    private void RegisterMotorModule(string axisId, string motorModuleId)
    {
        _changeObserver.Register(this, motorModuleId, _motorModuleNotifications);

        // Acts as insert or overwrite: if A1 maps to M1 and M2 is registered for A1, the map then
        // holds A1 to M2.
        if (!_axisMotorModules.TryAdd(axisId, motorModuleId))
        {
            _axisMotorModules[axisId] = motorModuleId;
        }
    }

    public void UnregisterFromEvents()
    {
        // Drops every subscription of this instance in one call; _axisMotorModules keeps its
        // entries.
        _changeObserver.UnRegisterAll(this);
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(AssignmentResult result)
    {
        // Goes through the property so that ResultChanged fires.
        Result = result;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        ServiceStateChanged?.Invoke(this, state);
    }

    /// <summary>
    /// Project changes are handled first, so axes and DC links created in this batch are registered
    /// before the axis and DC link handlers run. Only the first container whose object id equals
    /// the project group id is passed on. InputChanged fires after every batch, even when no
    /// handler found anything.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleProjectChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _project.GetProjectGroupId()));
        HandleAxisChanges(notifications);
        HandleDcLinkChanges(notifications);
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void HandleAxisChanges(IEnumerable<OccurredNotifications>? notifications)
    {
        if (notifications == null)
        {
            return;
        }

        // Picks containers whose ids include 20004 and treats their object id as the axis id. It
        // flattens the existence changes from the non-null AdditionalInfo of all notifications in
        // that container, not only the ones with id 20004.
        var motorModuleChanges = notifications.Where(n =>
                n.GetNotificationIds().Any(notification => notification == 20004))
            .Select(n => new
            {
                AxisId = n.ObjectId,
                ExistenceChanges = n.GetNotifications().Select(x => x.AdditionalInfo).Where(x => x != null).SelectMany(x => x.ObjectExistenceChanges)
            }).ToArray();

        // The query was materialized with ToArray, so it is evaluated once before subscriptions
        // start to change.
        foreach (var entry in motorModuleChanges)
        {
            OnMotorModuleCreatedOrRemoved(entry.AxisId, entry.ExistenceChanges);
        }
    }

    private void HandleDcLinkChanges(IEnumerable<OccurredNotifications>? notifications)
    {
        if (notifications == null)
        {
            return;
        }

        // Lazy query: it is evaluated again for each Contains test, so it reflects the project's
        // DC links at that moment.
        var dcLinkIds = _project.GetDCLinksInProject().Select(x => x.Id);

        // Keeps only notifications with id 80022 from containers whose object id is a current DC
        // link, and only those that carry AdditionalInfo.
        var lineModuleChanges = notifications.Where(n => dcLinkIds.Contains(n.ObjectId))
            .SelectMany(x => x.GetNotifications()).Where(n => n.NotificationId == 80022)
            .Select(n => n.AdditionalInfo).Where(n => n != null);

        OnLineModuleCreatedOrRemoved(lineModuleChanges);
    }

    private void HandleProjectChanges(OccurredNotifications? notifications)
    {
        if (notifications == null)
        {
            return;
        }

        // Existence changes from notifications with id 15011 are handled as axis creations or
        // removals, and those with id 15013 as DC link creations or removals.
        if (notifications.GetNotificationIds().Contains(15011))
        {
            var axisChanges = notifications.GetNotifications().Where(n => n.NotificationId == 15011)
                .Select(n => n.AdditionalInfo).Where(n => n != null);

            OnAxisCreatedOrRemoved(axisChanges);
        }

        if (notifications.GetNotificationIds().Contains(15013))
        {
            var dcLinkChanges = notifications.GetNotifications().Where(n => n.NotificationId == 15013)
                .Select(n => n.AdditionalInfo).Where(n => n != null);

            OnDCLinkCreatedOrRemoved(dcLinkChanges);
        }
    }

    private void OnDCLinkCreatedOrRemoved(IEnumerable<ObjectExistenceInfo> dcLinkChanges)
    {
        foreach (var entry in dcLinkChanges.SelectMany(c => c.ObjectExistenceChanges))
        {
            // Any change type other than Created is treated as a removal.
            if (entry.ChangeType == ObjectChangeType.Created)
            {
                var dcLink = _project.GetDCLinkById(entry.ChangedObjectId);
                // A created DC link that the project no longer returns is skipped.
                if (dcLink != null)
                {
                    RegisterDCLink(dcLink);
                }
            }
            else
            {
                UnregisterDCLink(entry.ChangedObjectId);
            }
        }
    }

    private void OnMotorModuleCreatedOrRemoved(string axisId, IEnumerable<ObjectExistenceEntry> momoChanges)
    {
        foreach (var entry in momoChanges)
        {
            if (entry.ChangeType == ObjectChangeType.Created)
            {
                RegisterMotorModule(axisId, entry.ChangedObjectId);
            }
            else
            {
                // On removal, both the motor module's subscription and the axis entry are dropped,
                // whatever module id the axis was mapped to.
                _changeObserver.UnRegister(this, entry.ChangedObjectId);
                _axisMotorModules.Remove(axisId);
            }
        }
    }

    private void OnLineModuleCreatedOrRemoved(IEnumerable<ObjectExistenceInfo> lineModuleChanges)
    {
        foreach (var entry in lineModuleChanges.SelectMany(c => c.ObjectExistenceChanges))
        {
            if (entry.ChangeType == ObjectChangeType.Created)
            {
                // Line module ids are registered straight from the change entry, without being
                // looked up in the project.
                _changeObserver.Register(this, entry.ChangedObjectId, _lineModuleNotifications);
            }
            else
            {
                _changeObserver.UnRegister(this, entry.ChangedObjectId);
            }
        }
    }

    private void OnAxisCreatedOrRemoved(IEnumerable<ObjectExistenceInfo> axisChanges)
    {
        foreach (var entry in axisChanges.SelectMany(c => c.ObjectExistenceChanges))
        {
            if (entry.ChangeType == ObjectChangeType.Created)
            {
                // A created axis is registered only if the project still returns it. Its motor
                // module is not registered here; that happens later, when a 20004 change on the
                // axis reports it.
                if (_project.GetAxis(entry.ChangedObjectId) != null)
                {
                    RegisterAxis(entry.ChangedObjectId);
                }
            }
            else
            {
                UnregisterAxis(entry.ChangedObjectId);
            }
        }
    }

    /// <summary>
    /// Removes the axis subscription and, when a motor module was recorded for the axis, that
    /// module's subscription and its map entry too.
    /// </summary>
    private void UnregisterAxis(string axisId)
    {
        _changeObserver.UnRegister(this, axisId);
        if (_axisMotorModules.TryGetValue(axisId, out var motorModuleId))
        {
            _changeObserver.UnRegister(this, motorModuleId);
            _axisMotorModules.Remove(axisId);
        }
    }

    private void UnregisterDCLink(string dcLinkId)
    {
        // Only the DC link's own subscription is removed here.
        _changeObserver.UnRegister(this, dcLinkId);
    }
}
