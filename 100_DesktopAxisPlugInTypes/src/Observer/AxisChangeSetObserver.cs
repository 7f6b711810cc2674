/*
 * Turns graph change sets and persistent-storage changes into alert notifications for axes.
 * CheckGraphChanges and CheckStorageChanges each start an empty set and run a fixed sequence of
 * handlers. Each handler picks out affected ids from created or removed devices, group property
 * edits, logical connections or stored property names. It passes those ids to AddNotifications
 * with its own group of alert ids. A PortfolioChangeSetHandlers instance then adds to the same
 * set, and nothing else carries over between calls apart from that handler and the axis group type
 * id string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Commons;
using ChangeSetObserver = Shared.Common.Infrastructure.Commons.ChangeListener.ChangeSetObserver;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Axis.PlugIn.Types.Observer;

internal class AxisChangeSetObserver : ChangeSetObserver, IAxisChangeSetObserver
{
    /// <summary>
    /// Property key read from every changed group; its value is compared with _axisGroupTypeId so
    /// that only axis groups are considered by the name, axis type and control mode checks.
    /// </summary>
    private const string GroupTypeId = "GroupTypeId";

    /// <summary>
    /// Created once per observer in the constructor and shared by both check methods, which each
    /// hand it the set they are filling.
    /// </summary>
    private readonly PortfolioChangeSetHandlers _portfolioChangeSetHandler;

    /// <summary>
    /// Converted to string once because group property values are compared as strings with ==,
    /// which is an ordinal, case-sensitive match, so the stored value must use this exact guid
    /// format to be recognised.
    /// </summary>
    private readonly string _axisGroupTypeId = Guids4Plugin.AxisGroupTypeId.ToString();

    public AxisChangeSetObserver()
    {
        _portfolioChangeSetHandler = new PortfolioChangeSetHandlers();
    }

    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        // A fresh set per call, so notifications from one change set never leak into the next; it
        // is returned as IReadOnlySet, so callers cannot add to it.
        var changeNotifications = new HashSet<OccurredNotifications>();

        HandleObjectExistenceChanges(changeSet, changeNotifications);

        HandleNameChanges(changeSet, changeNotifications);
        HandleGroupPathNameChanges(changeSet, changeNotifications);
        HandleAxisTypeChanges(changeSet, changeNotifications);
        HandleControlModeChanges(changeSet, changeNotifications);

        HandleNetworkCreatedOrRemovedChanges(changeSet, changeNotifications);
        HandleNetworkChanges(changeSet, changeNotifications);

        HandleCombiChanges(changeSet, changeNotifications);
        HandleCuAssignmentChanges(changeSet, changeNotifications);

        // Runs after all axis handlers on the same set, so portfolio notifications are merged into
        // the one result rather than returned separately.
        _portfolioChangeSetHandler.CheckGraphChanges(changeSet, changeNotifications);

        return changeNotifications;
    }

    /// <summary>
    /// Looks only at LineModuleCombiAxisAssignmentConnection connections and reports their target
    /// ids. A created or removed connection, or a CombiAssignmentSlot edit, goes into one group; a
    /// CombiInternalMotorModuleOrderNumber edit goes into a second group with a different alert id.
    /// Example: connection 1 created to target "A" and connection 2 changing its slot on target "A"
    /// give the single id "A" for the first group.
    /// </summary>
    private void HandleCombiChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // addition / removal of combi <-> line module connections

        HashSet<string> combiChangedMotionControls = changeSet.CreatedLogicalConnections
            .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
            .Select(x => x.Target.Id)
            .ToHashSet();
        // Removed connections are merged into the same set, so a target whose connection was
        // removed and re-created in one change set is reported once.
        combiChangedMotionControls.UnionWith(changeSet.RemovedLogicalConnections
            .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
            .Select(x => x.Target.Id));

        // Deferred query, not materialised; it is enumerated twice below, once per property name,
        // and filtered again each time.
        var combiAssignmentSlotChange = changeSet.ChangedLogicalConnections
            .Where(x => x.LogicalConnection.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection);

        // changes to combi assignment slot property on existing connections
        combiChangedMotionControls.UnionWith(combiAssignmentSlotChange
            .Where(x => x.PropertyName == "CombiAssignmentSlot")
            .Select(x => x.LogicalConnection.Target.Id));

        // Created, removed and slot-changed targets all share this alert id set.
        HashSet<int> combiChangeAlertIds = [20017];
        AddNotifications(changeNotifications, combiChangedMotionControls, combiChangeAlertIds);

        // combi line module change

        combiChangedMotionControls = combiAssignmentSlotChange
            .Where(x => x.PropertyName == "CombiInternalMotorModuleOrderNumber")
            .Select(x => x.LogicalConnection.Target.Id)
            .ToHashSet();

        // The variable is reassigned to a new set holding only order-number changes. A target
        // whose connection changed both slot and order number is passed to AddNotifications in
        // both calls, once with each alert id.
        combiChangeAlertIds = [20018];
        AddNotifications(changeNotifications, combiChangedMotionControls, combiChangeAlertIds);
    }

    private void HandleCuAssignmentChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Targets of created or removed ControlUnitAxisConnection connections; property edits on
        // existing connections of this type are not examined.
        var cuChangedMotionControls = changeSet.CreatedLogicalConnections
            .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection)
            .Select(x => x.Target.Id)
            .ToHashSet();
        cuChangedMotionControls.UnionWith(changeSet.RemovedLogicalConnections
            .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection)
            .Select(x => x.Target.Id));

        // Unlike the other handlers, this one uses a collection initializer rather than a
        // collection expression; the resulting set holds one alert id either way.
        var alertIds = new HashSet<int> { 20030 };
        AddNotifications(changeNotifications, cuChangedMotionControls, alertIds);
    }

    private static void HandleNetworkChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // The helper decides which motion control network changes count and returns the affected
        // axis ids; this method only attaches its alert id.
        HashSet<string> axisIdsWithChangedNetwork = GraphChangeSetHelper.WereMotionControlNetworkChangedWithAxisIds(changeSet);
        HashSet<int> networkChangedAlerts = [20012];
        AddNotifications(changeNotifications, axisIdsWithChangedNetwork, networkChangedAlerts);
    }

    private static void HandleNetworkCreatedOrRemovedChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Runs before HandleNetworkChanges, and the two helpers return separate id sets that
        // receive different alert ids.
        HashSet<string> axisIdsWithChangedNetwork = GraphChangeSetHelper.WereMotionControlCreatedOrRemoved(changeSet);
        HashSet<int> networkChangedAlerts = [20011];
        AddNotifications(changeNotifications, axisIdsWithChangedNetwork, networkChangedAlerts);
    }

    private void HandleAxisTypeChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var objectIds = new HashSet<string>();

        // Fills objectIds in place; an empty set is still passed to AddNotifications when no axis
        // type property changed.
        GetObjectIdsWhenAxisTypeChanges(changeSet, objectIds);

        HashSet<int> groupPathNameChangedIds = [20010];
        AddNotifications(changeNotifications, objectIds, groupPathNameChangedIds);
    }

    private void HandleControlModeChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var objectIds = new HashSet<string>();

        GetObjectIdsWhenControlModeChanges(changeSet, objectIds);

        HashSet<int> groupPathNameChangedIds = [20014];
        AddNotifications(changeNotifications, objectIds, groupPathNameChangedIds);
    }

    private void HandleGroupPathNameChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var objectIds = new HashSet<string>();

        GetObjectIdsWhenGroupPathNameChanges(changeSet, objectIds);

        // Group path changes carry two alert ids, and one of them is also used by the name and
        // existence handlers.
        HashSet<int> groupPathNameChangedIds = [20009, 20008];
        AddNotifications(changeNotifications, objectIds, groupPathNameChangedIds);
    }

    private void HandleNameChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedAxisIds = new HashSet<string>();

        // Only axis groups are collected here; renames of other group types are skipped by the
        // GroupTypeId filter.
        GetObjectIdsWhenNameChanges(changeSet, changedAxisIds);

        HashSet<int> nameAlertIds = [20007, 20008];
        AddNotifications(changeNotifications, changedAxisIds, nameAlertIds);
    }

    private void GetObjectIdsWhenNameChanges(GraphChangeSet changeSet, HashSet<string> objectIds)
    {
        // Name is only a group property for axes, it would be a device property in case of a motor or converter.
        foreach (var groupChange in changeSet.GroupChanges)
        {
            // Exact match on "Name", whereas the axis type and control mode checks use StartsWith,
            // so a property such as "NameSuffix" would not count here.
            if (groupChange.Group.GetProperty(GroupTypeId) == _axisGroupTypeId && groupChange.PropertyName == "Name")
            {
                objectIds.Add(groupChange.Group.Id);
            }
        }
    }

    private void GetObjectIdsWhenAxisTypeChanges(GraphChangeSet changeSet, HashSet<string> objectIds)
    {
        // AxisType is only a group property for axes, it would be a device property in case of a motor or converter.
        foreach (var groupChange in changeSet.GroupChanges)
        {
            // StartsWith means "AxisType" itself and any longer property name with that prefix all
            // trigger the same notification.
            if (groupChange.Group.GetProperty(GroupTypeId) == _axisGroupTypeId &&
                groupChange.PropertyName.StartsWith("AxisType"))
            {
                objectIds.Add(groupChange.Group.Id);
            }
        }
    }

    private void GetObjectIdsWhenControlModeChanges(GraphChangeSet changeSet, HashSet<string> objectIds)
    {
        foreach (var groupChange in changeSet.GroupChanges)
        {
            // Same prefix rule as for the axis type: any axis-group property whose name begins
            // with "ControlMode" is collected.
            if (groupChange.Group.GetProperty(GroupTypeId) == _axisGroupTypeId &&
                groupChange.PropertyName.StartsWith("ControlMode"))
            {
                objectIds.Add(groupChange.Group.Id);
            }
        }
    }

    private void GetObjectIdsWhenGroupPathNameChanges(GraphChangeSet changeSet, HashSet<string> objectIds)
    {
        // Delegates to the helper with the axis group type id and unions the result into the
        // caller's set.
        objectIds.UnionWith(GraphChangeSetHelper.WereGroupPathChanged(changeSet, _axisGroupTypeId));
    }

    /// <summary>
    /// One handler per device type, each with its own alert ids. Motor, frequency converter and
    /// motor module changes also share one alert id, and so do name and group path changes.
    /// </summary>
    private static void HandleObjectExistenceChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        HandleMotorExistenceChanges(changeSet, changeNotifications);
        HandleAlienMotorExistenceChanges(changeSet, changeNotifications);
        HandleDriveSystemExistenceChanges(changeSet, changeNotifications);
        HandleFrequencyConverterExistenceChanges(changeSet, changeNotifications);

        HandleMotorModuleExistenceChanges(changeSet, changeNotifications);
    }

    private static void HandleMotorExistenceChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Standard rotary motors; alien motors are handled separately below with a different first
        // alert id.
        var alertIds = new HashSet<int> {20001, 20002, 20008};

        // Each entry pairs a group id with the set of existence entries the helper found for it.
        // Created and removed results go into the same set, so AddNotifications sees both kinds of
        // change together.
        var changedObjectIds = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithCreatedDeviceIds(
                changeSet,
                RotaryMotorDeviceType.SizerDeviceTypeId));
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithRemovedDeviceIds(
                changeSet,
                RotaryMotorDeviceType.SizerDeviceTypeId));

        AddNotifications(
            changeNotifications,
            changedObjectIds,
            alertIds);
    }

    private static void HandleAlienMotorExistenceChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var alertIds = new HashSet<int> { 20013, 20008 };

        // Same pattern as HandleMotorExistenceChanges, differing only in the device type id and
        // alert ids.
        var changedObjectIds = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithCreatedDeviceIds(
                changeSet,
                AlienMotorDeviceType.SizerDeviceTypeId));
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithRemovedDeviceIds(
                changeSet,
                AlienMotorDeviceType.SizerDeviceTypeId));

        AddNotifications(
            changeNotifications,
            changedObjectIds,
            alertIds);
    }

    private static void HandleDriveSystemExistenceChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithCreatedDeviceIds(
                changeSet,
                DriveSystemDeviceType.SizerDeviceTypeId));
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithRemovedDeviceIds(
                changeSet,
                DriveSystemDeviceType.SizerDeviceTypeId));

        // Passes a single alert id instead of a set, so a different AddNotifications overload is
        // used here. That id is also one of the standard motor alert ids.
        AddNotifications(
            changeNotifications,
            changedObjectIds,
            20002);
    }

    private static void HandleFrequencyConverterExistenceChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var alertIds = new HashSet<int> {20003, 20005, 20008};

        // Frequency converters and motor modules share the alert id in the middle of their sets
        // but differ in the first one.
        var changedObjectIds = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithCreatedDeviceIds(
                changeSet,
                FrequencyConverterDeviceType.SizerDeviceTypeId));
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithRemovedDeviceIds(
                changeSet,
                FrequencyConverterDeviceType.SizerDeviceTypeId));

        AddNotifications(
            changeNotifications,
            changedObjectIds,
            alertIds);
    }

    private static void HandleMotorModuleExistenceChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var alertIds = new HashSet<int> { 20004, 20005, 20008 };

        // Motor modules are handled last among the existence changes, in their own call after the
        // other four device types.
        var changedObjectIds = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithCreatedDeviceIds(
                changeSet,
                MotorModuleDeviceType.SizerDeviceTypeId));
        changedObjectIds.UnionWith(
            GraphChangeSetHelper.GetGroupIdsWithRemovedDeviceIds(
                changeSet,
                MotorModuleDeviceType.SizerDeviceTypeId));

        AddNotifications(
            changeNotifications,
            changedObjectIds,
            alertIds);
    }

    /// <summary>
    /// Works on stored property changes rather than graph edits. Each handler passes its property
    /// names to StorageChangeHelper.DoChangesContainRelevantChanges and attaches its alert ids to
    /// the ids it returns. The portfolio handler runs between the combination check and the control
    /// mode checks on the same set.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();

        HandleMotorFrequencyConverterCombinationValidationChanges(changes, changeNotifications);

        _portfolioChangeSetHandler.CheckStorageChanges(changes, changeNotifications);

        HandleControlModeValidationStateChanges(changes, changeNotifications);
        HandleControlModeValidationResultChanges(changes, changeNotifications);

        HandleInternalMotorModuleValidationChanges(changes, changeNotifications);

        return changeNotifications;
    }

    private static void HandleMotorFrequencyConverterCombinationValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> changeNotifications)
    {
        // A single property name; changes to any other stored property are ignored by this
        // handler.
        var combinationProperties = new HashSet<string> {"MotorFreqConvCombi_VS"};
        var alertIds = new HashSet<int> {20006};

        var changedMotionControlIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, combinationProperties);

        AddNotifications(changeNotifications, changedMotionControlIds, alertIds);
    }

    private static void HandleControlModeValidationStateChanges(
        PersistentStorageChange[] changes, HashSet<OccurredNotifications> changeNotifications)
    {
        // Validation state and validation result of the selected control mode are checked in
        // separate handlers so that each gets its own alert id.
        var validationStateProperty = new HashSet<string> { "ValidationState_SelectedControlMode" };
        var alertIds = new HashSet<int> { 20015 };

        var changedMotionControlIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, validationStateProperty);

        AddNotifications(changeNotifications, changedMotionControlIds, alertIds);
    }

    private static void HandleControlModeValidationResultChanges(
        PersistentStorageChange[] changes, HashSet<OccurredNotifications> changeNotifications)
    {
        var validationResultProperty = new HashSet<string> { "ValidationResult_SelectedControlMode" };
        var alertIds = new HashSet<int> { 20016 };

        var changedMotionControlIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, validationResultProperty);

        AddNotifications(changeNotifications, changedMotionControlIds, alertIds);
    }

    private static void HandleInternalMotorModuleValidationChanges(
        PersistentStorageChange[] changes, HashSet<OccurredNotifications> changeNotifications)
    {
        // A change to any one of these four combi properties is enough for the id to be reported
        // with the single alert id below.
        var validationResultProperty = new HashSet<string>
            { "CombiActualPulseFrequency", "CombiAdjustedRatedPower", "CombiAvailablePulseFrequencies", "CombiPulseFrequencyValidationResult" };
        var alertIds = new HashSet<int> { 20019 };

        var changedMotionControlIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, validationResultProperty);

        AddNotifications(changeNotifications, changedMotionControlIds, alertIds);
    }
}
