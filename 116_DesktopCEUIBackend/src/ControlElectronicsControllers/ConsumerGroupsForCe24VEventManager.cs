/*
 * Watches project changes that matter to one 24 V control electronics device and raises
 * InputChanged so a consumer-group view can refresh. Through IChangeObserver it subscribes to the
 * parent group (the device's ParentId), to the device itself, to every control unit of that group
 * and to each axis assigned to those control units. Register must be called before any
 * notification arrives. Notify forwards each batch as InputChanged, and when group membership or
 * assignments change it first drops the control-unit and axis subscriptions and rebuilds them from
 * the current project. Unregister removes every subscription at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Type = System.Type;

namespace Desktop.CE.UI.Backend.ControlElectronicsControllers;

/// <summary>
/// Passed to IChangeObserver as the subscriber, so all registrations and unregistrations are keyed
/// on this instance.
/// </summary>
internal sealed class ConsumerGroupsForCe24VEventManager : IChangeNotifiable
{
    /// <summary>
    /// Subscribed on the group id; a consumer group change there also triggers the re-subscription
    /// in Notify.
    /// </summary>
    private readonly HashSet<int> _controlElectronicsNotifications =
    [
        (int)ModelNotifications.ControlElectronicsConsumerGroupChanged
    ];

    private readonly HashSet<int> _controlElectronics24VNotifications =
    [
        (int)ModelNotifications.ControlelectronicsConsumerChanged,
        (int)ModelNotifications.ControlelectronicsVariousCurrentConsumerChanged
    ];

    /// <summary>
    /// Subscribed on each control unit id; an assignment change there also triggers the
    /// re-subscription in Notify.
    /// </summary>
    private readonly HashSet<int> _controlUnitNotifications =
    [
        (int)ModelNotifications.ControlElectronicsAssignmentsChanged
    ];

    /// <summary>
    /// Also subscribed on each control unit id, next to the assignment notification.
    /// </summary>
    private readonly HashSet<int> _driveCliqNotifications =
    [
        (int)ModelNotifications.StatusChanged
    ];

    /// <summary>
    /// Subscribed on each axis that is assigned to a control unit of the group.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = [(int)ModelNotifications.ControlModeChanged];

    private readonly string _ce24VDeviceId;
    private readonly string _ceGroupId;

    private readonly IReadOnlyProject _project;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// Records the ids subscribed by RegisterForControlUnits, so unregistering uses the earlier set
    /// even after the project has changed.
    /// </summary>
    private readonly List<ControlUnitInfo> _controlUnits;

    public event EventHandler? InputChanged;

    public ConsumerGroupsForCe24VEventManager(
        string ce24VDeviceId,
        IReadOnlyProject project,
        IChangeObserver changeObserver)
    {
        _ce24VDeviceId = ce24VDeviceId;
        _project = project;
        // The group id is read once here, so a later change of the device's parent is not
        // followed.
        _ceGroupId = project.ControlElectronics.GetControlElectronics24V(ce24VDeviceId).ParentId;
        _changeObserver = changeObserver;
        _controlUnits = [];
    }

    public void Register()
    {
        _changeObserver.Register(
            this,
            _ceGroupId,
            _controlElectronicsNotifications);
        _changeObserver.Register(
            this,
            _ce24VDeviceId,
            _controlElectronics24VNotifications);

        // Control units come after the fixed group and device subscriptions and are the only part
        // that gets rebuilt later.
        RegisterForControlUnits();
    }

    public void Unregister()
    => _changeObserver.UnRegisterAll(this);

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Either change can alter which control units or axes belong to the group, so the old
        // subscriptions are discarded before new ones are made.
        if (notifications.ContainsAnyNotifications(
                (int)ModelNotifications.ControlElectronicsConsumerGroupChanged,
                (int)ModelNotifications.ControlElectronicsAssignmentsChanged))
        {
            UnregisterFromControlUnits();
            RegisterForControlUnits();
        }

        // Raised for every batch received, whether or not a rebuild happened.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void RegisterForControlUnits()
    {
        var controlElectronicsGroup = _project.ControlElectronics.GetControlElectronics(_ceGroupId);
        // Snapshots the ids before registering.
        var controlUnitIds = controlElectronicsGroup.GetAllControlUnitDeviceId().ToArray();

        foreach (var controlUnitId in controlUnitIds)
        {
            _changeObserver.Register(
                this,
                controlUnitId,
                _controlUnitNotifications);
            _changeObserver.Register(
                this,
                controlUnitId,
                _driveCliqNotifications);

            var assignedAxisIds = GetAssignedAxisIds(controlUnitId);

            foreach (var assignedAxisId in assignedAxisIds)
            {
                _changeObserver.Register(
                    this,
                    assignedAxisId,
                    _axisNotifications);
            }

            // Each control unit is stored with the same axis array it was subscribed to, so later
            // unregistration matches it.
            _controlUnits.Add(new ControlUnitInfo(controlUnitId, assignedAxisIds));
        }
    }

    private void UnregisterFromControlUnits()
    {
        foreach (var controlUnit in _controlUnits)
        {
            _changeObserver.UnRegister(this, controlUnit.ControlUnitId);
            _changeObserver.UnRegister(this, controlUnit.ControlUnitId);

            foreach (var assignedAxisId in controlUnit.AssignedAxisIds)
            {
                _changeObserver.UnRegister(this, assignedAxisId);
            }
        }

        // Cleared so the next RegisterForControlUnits starts from an empty record and no entries
        // are duplicated.
        _controlUnits.Clear();
    }

    private string[] GetAssignedAxisIds(string cuId)
    {
        var controlUnit = _project.ControlElectronics.GetControlUnit(cuId);
        // The axis ids are the ItemId of each axis property container on the control unit.
        var driveObjectIds = controlUnit.GetAxisPropertyContainers().Select(x => x.ItemId).ToArray();

        return driveObjectIds;
    }

    /// <summary>
    /// Explicit interface implementation that returns the runtime type of this instance.
    /// </summary>
    Type IChangeNotifiable.GetType()
    => GetType();

    /// <summary>
    /// Snapshot of one subscribed control unit and the axis ids registered under it.
    /// </summary>
    private sealed record ControlUnitInfo(string ControlUnitId, string[] AssignedAxisIds);
}
