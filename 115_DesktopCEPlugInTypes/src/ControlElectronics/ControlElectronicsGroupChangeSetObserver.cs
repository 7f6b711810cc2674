/*
 * Turns graph change sets and persistent storage changes into notification events keyed by
 * control-electronics group IDs. CheckGraphChanges creates one notification set and passes it
 * through five handlers in a fixed order. Each handler filters created, removed or changed
 * connections, device changes or group changes, and collects the affected group IDs. It then hands
 * those IDs and its own event numbers to AddNotifications. CheckStorageChanges does the same for
 * validation-result changes. The handlers share only the device type field and the set they are
 * given.
 */
using Desktop.CE.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.CE.PlugIn.Types.ControlElectronics
{
    /// <summary>
    ///   NotificationEvents for this observer: 
    ///   90000: A CPU connection of this group was created or removed.
    ///   90001: A ControlUnit was added to or removed from this group.
    ///   90002: Any property of a ControlUnit in this group changed.
    ///   90003: The validation result Marker of this group changed.
    ///   90004: The Name of a ControlUnit in this group or the path of this group changed.
    ///   90005: An Axis or LineModule connection of which the Source is a ControlUnit belonging to this group was created, removed or changed.
    ///   90006: The Name of the group changed.
    ///   90007: A CPU connection changed, a ControlUnit was added or removed, or the Name of a ControlUnit or the path of the group changed.
    /// </summary>  
    public class ControlElectronicsGroupChangeSetObserver : ChangeSetObserver, IControlElectronicsGroupChangeSetObserver
    {
        /// <summary>
        /// String form of the control-unit device type ID; the device filters below compare
        /// DeviceTypeId strings against it, so a device of any other type is ignored.
        /// </summary>
        private readonly string _deviceTypeId = ControlUnitDeviceType.SizerDeviceTypeId.ToString();

        /// <summary>  
        ///   NotificationEvents for this observer are 90000, 90001, 90002, 90004, 90005, 90006 and 90007 as described for the class.
        /// </summary>
        public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
        {
            // One set is shared by all five handlers, and each adds to it in turn; the order of
            // the calls does not change which IDs are passed on.
            var changeNotifications = new HashSet<OccurredNotifications>();
            HandleCpuAssignmentChanges(changeSet, changeNotifications);
            HandleControlUnitAssignmentChanges(changeSet, changeNotifications);
            HandleControlUnitChanges(changeSet, changeNotifications);
            HandlePathChanges(changeSet, changeNotifications);
            HandleControlElectronicsGroupNameChanges(changeSet, changeNotifications);
            return changeNotifications;
        }

        /// <summary>
        /// Reports events 90000 and 90007 for every control-electronics group that is the source of
        /// a CPU connection created or removed in this change set.
        /// </summary>
        private void HandleCpuAssignmentChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var notificationIds = new HashSet<int>
            {
                90000,
                90007
            };

            // Local filter that matches when the connection source is a read-only extensible group
            // whose Type is the control-electronics group type; any other source is skipped.
            bool IsSourceAControlElectronics(ILogicalConnection x)
            {
                return x.Source is IReadOnlyExtensibleGroup {Type: ControlElectronicsGroupType};
            }

            // For these connections the source itself is the group, so its Id is the group ID and
            // no GetGroup lookup is needed.
            var modifiedSources = changeSet.CreatedLogicalConnections
                .Where(IsSourceAControlElectronics).Where(x => x.ConnectionTypeId
                                                               == LogicalConnectionGuids.ControlElectronicsCPUConnection)
                .Select(x => x.Source.Id);

            var removedSources = changeSet.RemovedLogicalConnections
                .Where(IsSourceAControlElectronics).Where(x => x.ConnectionTypeId
                                                               == LogicalConnectionGuids.ControlElectronicsCPUConnection)
                .Select(x => x.Source.Id);

            // Union drops duplicates, so a group that gains one CPU connection and loses another
            // in the same change set is reported once.
            var changedGroupIds = modifiedSources.Union(removedSources);

            AddNotifications(changeNotifications, new HashSet<string>(changedGroupIds), notificationIds);
        }

        /// <summary>
        /// Reports event 90005 for the group of a control unit that is the source of an axis or
        /// line-module connection that was created, removed or changed.
        /// </summary>
        private void HandleControlUnitAssignmentChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var notificationIds = new HashSet<int>
            {
                90005
            };

            // The group ID of a created connection is read only when GetGroup() is not null,
            // like the removed-connection query below.
            var modifiedSourceGroupIds = changeSet.CreatedLogicalConnections.Where(
                    x => (x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection
                          || x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitLineModuleConnection)
                         && ((x.Source as IReadOnlyDevice)?.DeviceType.DeviceTypeId == _deviceTypeId)
                         && (x.Source as IReadOnlyDevice)?.GetGroup() != null)
                .Select(x => (x.Source as IReadOnlyDevice)?.GetGroup().Id);

            var removedSourceGroupIds = changeSet.RemovedLogicalConnections
                .Where(x => (x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection
                             || x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitLineModuleConnection)
                            && ((x.Source as IReadOnlyDevice)?.DeviceType.DeviceTypeId == _deviceTypeId)
                            && (x.Source as IReadOnlyDevice)?.GetGroup() != null)
                .Select(x => (x.Source as IReadOnlyDevice)?.GetGroup().Id);

            // Changed connections are wrapped, so the type and source are read through
            // LogicalConnection; otherwise the same type, device-type and group filters apply.
            var changedSourceGroupIds = changeSet.ChangedLogicalConnections
                .Where(
                    x => (x.LogicalConnection.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection
                          || x.LogicalConnection.ConnectionTypeId == LogicalConnectionGuids.ControlUnitLineModuleConnection)
                         && ((x.LogicalConnection.Source as IReadOnlyDevice)?.DeviceType.DeviceTypeId == _deviceTypeId)
                         && (x.LogicalConnection.Source as IReadOnlyDevice)?.GetGroup() != null)
                .Select(x => (x.LogicalConnection.Source as IReadOnlyDevice)?.GetGroup().Id);

            // Example: an axis connection created from a control unit in group G1 and a
            // line-module connection removed from another control unit in G1 give the single ID
            // G1.
            var changedGroupIds = modifiedSourceGroupIds.Union(removedSourceGroupIds).Union(changedSourceGroupIds);

            AddNotifications(changeNotifications, new HashSet<string>(changedGroupIds), notificationIds);
        }

        /// <summary>
        /// Reports events 90001 and 90007 when control units are created in or removed from a
        /// group, and event 90002 when any property of a control unit in a group changes.
        /// </summary>
        private void HandleControlUnitChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var notificationIds = new HashSet<int>
            {
                90001,
                90007
            };

             // Created and removed control units come from the helper as tuples of a group ID and
             // its existence entries, so this AddNotifications overload takes the tuples rather
             // than plain IDs.
             var hashSetTuples = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
             hashSetTuples.UnionWith(GraphChangeSetHelper.GetGroupIdsWithCreatedDeviceIds(changeSet, ControlUnitDeviceType.SizerDeviceTypeId));
             hashSetTuples.UnionWith(GraphChangeSetHelper.GetGroupIdsWithRemovedDeviceIds(changeSet, ControlUnitDeviceType.SizerDeviceTypeId));
             AddNotifications(changeNotifications, hashSetTuples, notificationIds);



            // The ID set is replaced only after the first AddNotifications call has used it, so
            // 90002 is not mixed with the add/remove events.
            notificationIds = new HashSet<int> {90002};
            var changedGroupIds = new HashSet<string>();

            // Any property change counts here, including Name, so a control unit's rename also
            // yields 90002 besides 90004. Devices without a group are dropped before their group
            // Id is read.
            var modifiedSource =  changeSet.DeviceChanges.Where(x => x.Device.DeviceType.DeviceTypeId == _deviceTypeId)
                .Where(x => x.Device.GetGroup() != null).Select(x => x.Device.GetGroup().Id);
            changedGroupIds.UnionWith(modifiedSource);
            AddNotifications(changeNotifications, changedGroupIds, notificationIds);
        }




        /// <summary>
        /// Reports events 90004 and 90007 when a control unit's Name changes or when the helper
        /// reports a changed path for a control-electronics group.
        /// </summary>
        private void HandlePathChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var properties = new HashSet<string>{ "Name" };

            var notificationIds = new HashSet<int>
            {
                90004,
                90007
            };

            // Only device changes whose PropertyName is exactly "Name" pass this filter.
            var deviceModifiedSourceGroupIds = changeSet.DeviceChanges
                .Where(x => x.Device.DeviceType.DeviceTypeId == _deviceTypeId)
                .Where(x => properties.Contains(x.PropertyName))
                .Select(x => x.Device.GetGroup()?.Id);

            // Group IDs whose path the helper finds changed, filtered by the control-electronics
            // group type ID string.
            var groupWithModifiedPath = GraphChangeSetHelper.WereGroupPathChanged(changeSet, ControlElectronicsGroupType.ControlElectronicsGroupTypeId.ToString());
            var changedGroupIds = deviceModifiedSourceGroupIds.Union(groupWithModifiedPath);

            AddNotifications(changeNotifications, new HashSet<string>(changedGroupIds), notificationIds);
        }

        /// <summary>
        /// Reports event 90006 when the Name of a control-electronics group itself changes.
        /// </summary>
        private void HandleControlElectronicsGroupNameChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var properties = new HashSet<string>{ "Name" };

            var notificationIds = new HashSet<int>
            {
                90006
            };

            // The group changes are checked against the Name property and the control-electronics
            // group type ID.
            var changedGroupIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(properties, ControlElectronicsGroupType.ControlElectronicsGroupTypeId.ToString(), changeSet.GroupChanges);

            AddNotifications(changeNotifications, changedGroupIds, notificationIds);
        }

        /// <summary>
        ///   NotificationEvents for this observer is 90003 for is triggered if the validation result of the ControlElectronics group has been changed.
        /// </summary>
        public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
        {
            // Separate entry point for storage changes; only event 90003 is produced here.
            var changeNotifications = new HashSet<OccurredNotifications>();
            HandleValidationChanges(changes, changeNotifications);
            return changeNotifications;
        }

        /// <summary>
        /// Gets from the helper the group IDs whose storage changes involve the
        /// ControlElectronicsValidationResult property, and reports 90003 for them.
        /// </summary>
        private void HandleValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
        {
            var properties = new HashSet<string>
            {
                "ControlElectronicsValidationResult"
            };

            var notificationIds = new HashSet<int>
            {
                90003
            };
            var changedGroupIds = Desktop.Common.Infrastructure.Commons
                .StorageChangeHelper.DoChangesContainRelevantChanges(changes, properties);

            AddNotifications(notifications, changedGroupIds, notificationIds);
        }
    }
}
