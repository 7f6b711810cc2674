/*
 * Turns graph and storage change sets into notification codes for motor-module devices, paired
 * with the ids of the devices that changed. CheckGraphChanges runs every handler against one
 * shared result set, so each handler only adds to it. Three handlers come from the base class and
 * take the device type id. The others look at property names, article changes or
 * double-motor-module logical connections. CheckStorageChanges does the same for the persisted
 * validation state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Converter.Infrastructure.Adapter.Interfaces;
using Desktop.Converter.PlugIn.Types.Common;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

public class MotorModuleChangeSetObserver : ConverterChangeSetObserver, IMotorModuleChangeSetObserver
{
    /// <summary>
    /// The device type id is held as a string, the form compared with DeviceType.DeviceTypeId and
    /// passed to the change-set helpers. This limits every graph check in this class to devices of
    /// this type.
    /// </summary>
    private readonly string _deviceTypeId = MotorModuleDeviceType.SizerDeviceTypeId.ToString();

    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        HashSet<OccurredNotifications> result = [];

        HandleNameChanges(changeSet, result, _deviceTypeId);
        HandlePathChanges(changeSet, result, _deviceTypeId);
        HandleFilterSettingsChanges(changeSet, result, _deviceTypeId);

        HandleSelectedBaseTypeChanges(changeSet, result);
        HandleDmmConnectionChanges(changeSet, result);

        HandleOrderNumberForConfigurationChanges(changeSet, result);
        HandleDimensioningSpecificationsChanges(changeSet, result);
        HandleSimpleLoadChanges(changeSet, result);

        return result;
    }

    private void HandleSelectedBaseTypeChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        // If any of these properties changes on a motor module, for example ProdFam_Basetype on
        // device X, then X's id is passed to AddNotifications with both codes 40003 and 40001.
        HashSet<string> propertyNames =
        [
            // Main MLFB / basetype MLFB
            "OrdNmb_Basetype",
            // Selected product family
            "ProdFam_Basetype",
            // Selected series
            "Series_Basetype"
        ];

        HashSet<int> notificationCodes =
        [
            // Selected Basetype Changes
            40003,
            // Graph had been updated
            40001
        ];

        HashSet<string> changedIds = [];

        changedIds.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId,
                propertyNames, changeSet.DeviceChanges));

        ChangeSetObserver.AddNotifications(changeNotifications, changedIds, notificationCodes);
    }

    private void HandleDmmConnectionChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        // The as-cast with ?. turns a source that is not a device into null, which never equals
        // the id, so such connections are skipped.
        bool IsSourceAMotorModule(ILogicalConnection x) =>
            (x.Source as IReadOnlyDevice)?.DeviceType.DeviceTypeId == _deviceTypeId;
        
        HashSet<int> notificationCodes =
        [
            // Connection is handled for both motor modules
            40007,
            // Connection to dc-link needs to be updated
            40001
        ];

        IEnumerable<(string SourceId, Guid ConnectionTypeId)> added = changeSet.CreatedLogicalConnections
            .Where(IsSourceAMotorModule)
            .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection)
            .Select(x => (x.Source.Id, x.ConnectionTypeId));

        IEnumerable<(string SourceId, Guid ConnectionTypeId)> removed = changeSet.RemovedLogicalConnections
            .Where(IsSourceAMotorModule)
            .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection)
            .Select(x => (x.Source.Id, x.ConnectionTypeId));

        // Union drops duplicate (source, type) pairs, so a connection removed and re-created from
        // the same module in one change set is counted once. ToArray keeps the two queries from
        // being enumerated again.
        var tuples = added.Union(removed).ToArray();

        // AddNotifications runs only when at least one matching connection was found. The reported
        // ids are the distinct source modules.
        if (tuples.Any())
        {
            var changedIds = tuples.Select(x => x.SourceId).Distinct();

            ChangeSetObserver.AddNotifications(changeNotifications, new HashSet<string>(changedIds),
                notificationCodes);
        }
    }

    private void HandleDimensioningSpecificationsChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        // Any change to pulse frequency or to either IGBT dimensioning option is reported only
        // under code 40006.
        HashSet<string> propertyNames =
        [
            // Required Pulse Frequency
            "RequiredPulseFrequency",
            // IU overload mode
            "DimSpecsConsiderIGBTServiceLife",
            // Low output frequency
            "DimSpecsConsiderIGBTLowOutputFrequency"
        ];

        HashSet<int> notificationCodes =
        [
            // Dimensioning specifications changed
            40006
        ];

        HashSet<string> changedIds = [];

        changedIds.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId,
                propertyNames, changeSet.DeviceChanges));

        ChangeSetObserver.AddNotifications(changeNotifications, changedIds, notificationCodes);
    }

    private void HandleOrderNumberForConfigurationChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<string> propertyNames =
        [
            // Braking Resistor
            "BrakingResistorCustomSolution"
        ];

        HashSet<int> notificationCodes =
        [
            // Order number had been updated
            40005,
            // Graph had been updated
            40001
        ];

        HashSet<string> changedIds = [];

        // Changes within the article containers
        changedIds.UnionWith(
            GraphChangeSetHelper.WereArticlesChangedAtDevice(_deviceTypeId, changeSet.ArticleChanges));

        // This step adds articles created in or removed from any container under the device. The
        // step above adds edits to existing articles. Together, any change to the device's article
        // set gives codes 40005 and 40001.
        changedIds.UnionWith(
            GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(_deviceTypeId, changeSet));

        // Changes at distinct MotorModule properties
        changedIds.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId,
                propertyNames, changeSet.DeviceChanges));

        ChangeSetObserver.AddNotifications(changeNotifications, changedIds, notificationCodes);
    }

    private void HandleSimpleLoadChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        // Changing any one of these five load values, or the overload checkbox, reports the device
        // under code 40040.
        HashSet<string> propertyNames =
        [
            // Simple load
            "IsOverloadValuesChecked",
            "RequiredRMSCurrent",
            "RequiredMeanPower",
            "RequiredMaxCurrent",
            "RequiredMaxPower"
        ];

        HashSet<int> notificationCodes =
        [
            // Simple load changed
            40040
        ];

        HashSet<string> changedIds = [];

        changedIds.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId,
                propertyNames, changeSet.DeviceChanges));

        ChangeSetObserver.AddNotifications(changeNotifications, changedIds, notificationCodes);
    }

    /// <summary>
    /// Storage changes are checked separately from graph changes, and only the motor-module
    /// validation state is watched.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        HashSet<OccurredNotifications> result = [];

        HandleValidationChanges(changes, result);

        return result;
    }

    private void HandleValidationChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        HashSet<string> propertyNames =
        [
            // Main validation state
            "ValidationState_MoMo"
        ];

        HashSet<int> notificationCodes =
        [
            // Validation changed
            40020
        ];

        // Unlike the graph handlers, this lookup gets no device type id, so it selects relevant
        // entries by property name alone.
        var changedIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, propertyNames);

        ChangeSetObserver.AddNotifications(notifications, changedIds, notificationCodes);
    }
}
