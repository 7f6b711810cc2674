/*
 * Turns a graph change set into notification entries for load-related devices. CheckGraphChanges
 * runs six handlers in turn, and all of them write into one shared result set. Each handler names
 * the device properties it watches. It asks GraphChangeSetHelper which changed devices of its
 * listed device types touched any of those properties, merges the returned ids, and passes them
 * with its notification codes to the inherited AddNotifications. Device types are matched by the
 * string form of their static type Guids, held in the fields. Persistent storage changes never
 * produce notifications here.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Desktop.Load.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Load.PlugIn.Types;

public class LoadCycleChangeSetObserver : ChangeSetObserver, ILoadCycleChangeSetObserver
{
    /// <summary>
    /// String forms of the other device types' static Guids, built once per observer. They are the
    /// device type argument the helper compares against entries in DeviceChanges.
    /// </summary>
    private readonly string _constantLoadDeviceTypeId = ConstantLoadDeviceType.SizerDeviceTypeId.ToString();
    private readonly string _loadCharacteristicDeviceTypeId = LoadCharacteristicDeviceType.SizerDeviceTypeId.ToString();
    private readonly string _loadCycleDeviceTypeId = LoadCycleDeviceType.SizerDeviceTypeId.ToString();
    private readonly string _loadCycleImportDeviceTypeId = LoadCycleImportDeviceType.SizerDeviceTypeId.ToString();

    /// <summary>
    /// The spindle type is queried only by the editor units handler and the load characteristic
    /// handler.
    /// </summary>
    private readonly string _spindleDeviceTypeId = SpindleWithLoadPointsDeviceType.SizerDeviceTypeId.ToString();

    /// <summary>
    /// Each handler reads the same change set on its own, so one device can be reported by several
    /// handlers. For example, a load cycle device whose "LoadCycleData" and "MechGearValues" both
    /// changed is passed to AddNotifications twice: once with the load-cycle-data codes and once
    /// with the transmission codes.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();
        HandleLoadCycleDataChanges(changeSet, changeNotifications);
        HandleEditorMaxLimitsChanges(changeSet, changeNotifications);
        HandleEditorTableUnitsChanges(changeSet, changeNotifications);
        HandleImportFileNameChanges(changeSet, changeNotifications);
        HandleLoadCharacteristicDataChanges(changeSet, changeNotifications);
        HandleTransmissionHasChanged(changeSet, changeNotifications);
        return changeNotifications;
    }

    private void HandleLoadCycleDataChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // These strings are property-name keys. A device qualifies if any one of the three
        // changed.
        var occurredNotifications = new HashSet<string>
        {
            "LoadCycleData",
            "MechSystemEditorSignificance",
            "MechSystemEditorConstantLoad"
        };

        // N_LoadDataMayHaveChanged goes with the specific code here and in the max limits, units
        // and transmission handlers. The import file name and load characteristic handlers do not
        // add it.
        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_LoadCycleDataChanged,
            (int)ESimNotifications.N_LoadDataMayHaveChanged
        };

        // Because deviceIds is a HashSet, an id returned by more than one device type query
        // appears only once.
        var deviceIds = new HashSet<string>();
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _constantLoadDeviceTypeId, occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_loadCycleDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_loadCycleImportDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, deviceIds, notificationsForNotification);
    }

    private void HandleEditorMaxLimitsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Max limits are checked on load cycle devices only, not on constant load or import
        // devices.
        var occurredNotifications = new HashSet<string>
        {
            "MechSystemEditorMaxLimits"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_LoadCycleMaxLimitsChanged,
            (int)ESimNotifications.N_LoadDataMayHaveChanged
        };

        var deviceIds = new HashSet<string>();
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_loadCycleDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, deviceIds, notificationsForNotification);
    }
    
    private void HandleEditorTableUnitsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Units are checked on four device types: constant load, load characteristic, spindle and
        // load cycle. The import type is not among them. For example, a spindle device whose
        // "MechSystemEditorUnits" changed yields its id here, together with
        // N_LoadCycleTableUnitsChanged and N_LoadDataMayHaveChanged.
        var occurredNotifications = new HashSet<string>
        {
            "MechSystemEditorUnits"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_LoadCycleTableUnitsChanged,
            (int)ESimNotifications.N_LoadDataMayHaveChanged
        };

        var deviceIds = new HashSet<string>();
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _constantLoadDeviceTypeId, occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _loadCharacteristicDeviceTypeId, occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_spindleDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_loadCycleDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, deviceIds, notificationsForNotification);
    }

    private void HandleImportFileNameChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // The imported file name is checked on import devices only, and it raises only the
        // import-file-name code.
        var occurredNotifications = new HashSet<string>
        {
            "ImportedFilename"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_LoadCycleImportFileNameChanged
        };

        var deviceIds = new HashSet<string>();
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _loadCycleImportDeviceTypeId, occurredNotifications, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, deviceIds, notificationsForNotification);
    }

    private void HandleLoadCharacteristicDataChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Checked on load characteristic and spindle devices. It raises only
        // N_LoadCharacteristicDataChanged.
        var occurredNotifications = new HashSet<string>
        {
            "MechSystemEditorLoadCharacteristic"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_LoadCharacteristicDataChanged
        };

        var deviceIds = new HashSet<string>();
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _loadCharacteristicDeviceTypeId, occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _spindleDeviceTypeId, occurredNotifications, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, deviceIds, notificationsForNotification);
    }

    private void HandleTransmissionHasChanged(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // "MechGearValues" is checked on the same three device types as the load cycle data
        // handler: constant load, load cycle and import.
        var occurredNotifications = new HashSet<string>
        {
            "MechGearValues"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_TransmissionHasBeenChanged,
            (int)ESimNotifications.N_LoadDataMayHaveChanged
        };

        var deviceIds = new HashSet<string>();
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_constantLoadDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_loadCycleDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));
        deviceIds.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_loadCycleImportDeviceTypeId,
            occurredNotifications, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, deviceIds, notificationsForNotification);
    }

    /// <summary>
    /// Storage changes are ignored. A new empty set is returned on every call, whatever the array
    /// holds.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        return new HashSet<OccurredNotifications>();
    }
}
