/*
 * Converts graph change sets and persistent storage changes into a set of calculation
 * notifications for mechanical system data. CheckGraphChanges runs five handlers and
 * CheckStorageChanges runs two, and each handler fills a single set that is created fresh for that
 * call and returned read-only. Every handler pairs a fixed set of property names with a fixed set
 * of notification ids. It gathers which of those names changed, for the mechanical data device
 * type and in some handlers also the spindle device type, and passes the names and ids to the
 * inherited AddNotifications. The only state kept between calls is the two device type id strings.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Desktop.Load.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Load.PlugIn.Types;

/// <summary>
/// AddNotifications is called without qualification and is not declared here, so it comes from
/// ChangeSetObserver.
/// </summary>
public class MechanicalSystemChangeSetObserver : ChangeSetObserver, IMechanicalSystemChangeSetObserver
{
    /// <summary>
    /// Each call starts from an empty set, so a change set with no relevant properties yields an
    /// empty result rather than notifications left over from an earlier call.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();
        HandleTransmissionHasChanges(changeSet, changeNotifications);
        HandleParametersHaveChanges(changeSet, changeNotifications);
        HandleSelectorHasChanges(changeSet, changeNotifications);
        HandleUnitHasChanges(changeSet, changeNotifications);
        HandleRadialForceDataChanges(changeSet, changeNotifications);
        return changeNotifications;
    }

    /// <summary>
    /// Only the mechanical data device type is checked here, so gear property changes on the
    /// spindle device type do not reach these ids.
    /// </summary>
    private void HandleTransmissionHasChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var mechGearDataRelevantProperties = new HashSet<string>
        {
            "MechGearValues",
            "MechGearUserUnits"
        };

        // MechanicalData_ValidatedData is also listed by the parameter handler, so a change to
        // either gear or parameter data leads to it.
        var incrementOnceCalculationNotificationIds = new HashSet<int>
        {
            (int)CalculationNotificationID.MechanicalData_Transmission_HasChanged,
            (int)CalculationNotificationID.MechanicalData_ValidatedData
        };

        // Collecting into a HashSet means any property name reported more than once is passed on
        // only once.
        var doObjectPropertiesChange = new HashSet<string>();
        doObjectPropertiesChange.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _deviceTypeId, mechGearDataRelevantProperties, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, doObjectPropertiesChange, incrementOnceCalculationNotificationIds);
    }

    private void HandleParametersHaveChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var mechParameterSetDataRelevantProperties = new HashSet<string>
        {
            "MechParameterValues",
            "ObjectEditorData"
        };

        var incrementOnceCalculationNotificationIds = new HashSet<int>
        {
            (int)CalculationNotificationID.MechanicalData_MechParameterSet_HasChanged,
            (int)CalculationNotificationID.MechanicalData_ValidatedData
        };

        var doObjectPropertiesChange = new HashSet<string>();
        doObjectPropertiesChange.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _deviceTypeId, mechParameterSetDataRelevantProperties, changeSet.DeviceChanges));
        // The same property names are checked for the spindle device type as well. The union
        // merges both results, so a name such as MechParameterValues that changed on both device
        // types appears once.
        doObjectPropertiesChange.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _deviceTypeIdSpindle, mechParameterSetDataRelevantProperties, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, doObjectPropertiesChange, incrementOnceCalculationNotificationIds);
    }

    private void HandleSelectorHasChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // The selector, unit and parameter handlers query both device types, while the
        // transmission and radial force handlers query only the mechanical data one.
        var selectorAdapterPropertyName = new HashSet<string> { "MechSelectorValues" };
        var incrementOnceCalculationNotificationIds = new HashSet<int>
        {
            (int)CalculationNotificationID.MechanicalData_Selector_HasChanged
        };
        var doObjectPropertiesChange = new HashSet<string>();
        doObjectPropertiesChange.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, selectorAdapterPropertyName,
                changeSet.DeviceChanges));
        doObjectPropertiesChange.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeIdSpindle, selectorAdapterPropertyName,
                changeSet.DeviceChanges));

        AddNotifications(changeNotifications, doObjectPropertiesChange, incrementOnceCalculationNotificationIds);
    }

    private void HandleUnitHasChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var unitAdapterPropertyName = new HashSet<string> { "MechUnitValues" };
        var incrementOnceCalculationNotificationIds = new HashSet<int>
        {
            (int)CalculationNotificationID.MechanicalData_Unit_HasChanged
        };

        var doObjectPropertiesChange = new HashSet<string>();
        doObjectPropertiesChange.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _deviceTypeId, unitAdapterPropertyName, changeSet.DeviceChanges));
        doObjectPropertiesChange.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _deviceTypeIdSpindle, unitAdapterPropertyName, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, doObjectPropertiesChange, incrementOnceCalculationNotificationIds);
    }

    /// <summary>
    /// Radial force units and data share a single notification id, so a change to either property
    /// raises the same MechanicalData_RadialForceData_HasChanged.
    /// </summary>
    private void HandleRadialForceDataChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var radialForceDataRelevantProperties = new HashSet<string>
        {
            "ExtendedCheckRadialforceUnits",
            "ExtendedCheckRadialforceData"
        };

        var incrementOnceCalculationNotificationIds = new HashSet<int>
        {
            (int)CalculationNotificationID.MechanicalData_RadialForceData_HasChanged
        };

        var doObjectPropertiesChange = new HashSet<string>();
        doObjectPropertiesChange.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _deviceTypeId, radialForceDataRelevantProperties, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, doObjectPropertiesChange, incrementOnceCalculationNotificationIds);
    }

    /// <summary>
    /// Storage changes are matched by property name alone, with no device type id involved, unlike
    /// the graph handlers.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var occurredNotifications = new HashSet<OccurredNotifications>();
        HandleValidateMechanicalSystemResultChanges(changes, occurredNotifications);
        HandleValidateMechanicalSystemStateChanges(changes, occurredNotifications);
        return occurredNotifications;
    }

    private void HandleValidateMechanicalSystemResultChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
        var validatorResultProperty = new HashSet<string> { "ValidateMechanicalSystemResult" };
        var incrementOnceCalculationNotificationIds = new HashSet<int>
        {
            (int)CalculationNotificationID.MechanicalData_ValidationResult_HasChanged
        };

        // Here the helper result is passed straight to AddNotifications without being copied into
        // a new set first.
        var propertiesChanged = StorageChangeHelper.DoChangesContainRelevantChanges(
            changes, validatorResultProperty);

        AddNotifications(notifications, propertiesChanged,
            incrementOnceCalculationNotificationIds);
    }

    /// <summary>
    /// State changes map to ValidationNotifications, while the result handler maps to
    /// ValidationResult_HasChanged. A batch that touches both properties therefore produces both
    /// ids through two separate AddNotifications calls.
    /// </summary>
    private void HandleValidateMechanicalSystemStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
        var validatorResultProperty = new HashSet<string> { "ValidateMechanicalSystemState" };
        var incrementOnceCalculationNotificationIds = new HashSet<int>
        {
            (int)CalculationNotificationID.MechanicalData_ValidationNotifications
        };

        var propertiesChanged = StorageChangeHelper.DoChangesContainRelevantChanges(
            changes, validatorResultProperty);

        AddNotifications(notifications, propertiesChanged,
            incrementOnceCalculationNotificationIds);
    }
    /// <summary>
    /// Field initializers run before any method can be called, so both ids are set before the
    /// handlers read them. They are stored as strings, the form passed to the helper.
    /// </summary>
    private readonly string _deviceTypeId = MechanicalDataDeviceType.SizerDeviceTypeId.ToString();
    private readonly string _deviceTypeIdSpindle = SpindleWithLoadPointsDeviceType.SizerDeviceTypeId.ToString();
}
