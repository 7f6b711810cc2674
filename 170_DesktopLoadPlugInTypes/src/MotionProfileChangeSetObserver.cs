/*
 * Turns graph change sets and persistent-storage changes into sets of notifications for motion
 * profile devices. CheckGraphChanges runs five handlers in turn over one shared result set, and
 * CheckStorageChanges runs two more over its own set. Each handler watches one property or storage
 * key and asks a helper which of those changed. It then hands the matches and its fixed result ids
 * to the inherited AddNotifications, so each handler adds its own ids to the set built for the
 * current call.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Desktop.Load.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Load.PlugIn.Types;

public class MotionProfileChangeSetObserver : ChangeSetObserver, IMotionProfileChangeSetObserver
{
    /// <summary>
    /// String form of the motion profile type Guid, built once per instance and passed to every
    /// graph handler as the device-type filter for the helper.
    /// </summary>
    private readonly string _deviceTypeId = MotionProfileDeviceType.SizerDeviceTypeId.ToString();

    /// <summary>
    /// A new set is built on each call, so nothing carries over between change sets; each handler
    /// may add to it, and the set returned may be empty when none of the watched properties
    /// changed.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();

        HandleMotionProfileChanged(changeSet, changeNotifications);
        HandleMotionProfileAdditionalOptionsChanged(changeSet, changeNotifications);
        HandleMotionProfileUnitsChanged(changeSet, changeNotifications);
        HandleElectricalBrakingRampDataChanged(changeSet, changeNotifications);
        HandleMotionProfileBrakingRequirementsUnitsChanged(changeSet, changeNotifications);

        return changeNotifications;
    }

    /// <summary>
    /// Watches the "MotionProfile" property and maps a change to ids 60400 and 60409; 60409 is also
    /// listed by the additional-options handler, so a change to either property feeds that id.
    /// </summary>
    private void HandleMotionProfileChanged(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var motionProfileProperty = new HashSet<string>() { "MotionProfile" };
        var allResults = new HashSet<int>() { 60400, 60409 };

        // Starts empty and is filled only by the helper result, so AddNotifications gets an empty
        // set when the property did not change.
        var occurredNotifications = new HashSet<string>();

        occurredNotifications.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, motionProfileProperty,
                changeSet.DeviceChanges));
        AddNotifications(changeNotifications, occurredNotifications, allResults);
    }

    /// <summary>
    /// Same pattern for "MotionProfileAdditionalOptions", paired with ids 60401 and 60409.
    /// </summary>
    private void HandleMotionProfileAdditionalOptionsChanged(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var motionProfileAdditionalOptionsProperty = new HashSet<string>()
            { "MotionProfileAdditionalOptions" };
        var allResults = new HashSet<int>() { 60401, 60409 };

        var occurredNotifications = new HashSet<string>();

        occurredNotifications.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId,
                motionProfileAdditionalOptionsProperty,
                changeSet.DeviceChanges));
        AddNotifications(changeNotifications, occurredNotifications, allResults);
    }

    /// <summary>
    /// Watches "MotionProfileUnits" alone and maps it to the single id 60402.
    /// </summary>
    private void HandleMotionProfileUnitsChanged(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var motionProfileUnitsProperty = new HashSet<string>() { "MotionProfileUnits" };
        var allResults = new HashSet<int>() { 60402 };

        var occurredNotifications = new HashSet<string>();

        occurredNotifications.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, motionProfileUnitsProperty,
                changeSet.DeviceChanges));
        AddNotifications(changeNotifications, occurredNotifications, allResults);
    }

    /// <summary>
    /// Watches "ElectricalBrakingRampData" and maps it to id 60405.
    /// </summary>
    private void HandleElectricalBrakingRampDataChanged(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var electricalBrakingRampDataProperty = new HashSet<string>()
            { "ElectricalBrakingRampData" };
        var allResults = new HashSet<int>() { 60405 };

        var occurredNotifications = new HashSet<string>();

        occurredNotifications.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, electricalBrakingRampDataProperty,
                changeSet.DeviceChanges));
        AddNotifications(changeNotifications, occurredNotifications, allResults);
    }

    /// <summary>
    /// The property watched is "MotionProfileBrakingEnvironmentsUnits", not the wording in the
    /// method name, and it maps to id 60406.
    /// </summary>
    private void HandleMotionProfileBrakingRequirementsUnitsChanged(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var motionProfileBrakingEnvironmentsUnitsProperty = new HashSet<string>()
            { "MotionProfileBrakingEnvironmentsUnits" };
        var allResults = new HashSet<int>() { 60406 };

        var occurredNotifications = new HashSet<string>();

        occurredNotifications.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId,
                motionProfileBrakingEnvironmentsUnitsProperty,
                changeSet.DeviceChanges));
        AddNotifications(changeNotifications, occurredNotifications, allResults);
    }

    /// <summary>
    /// Works apart from the graph check on a separate result set; the validation-state handler runs
    /// before the validation-result handler.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();
        HandleMotionProfileValidationChanges(changes, changeNotifications);
        HandleMotionProfileValidationResultChanges(changes, changeNotifications);

        return changeNotifications;
    }

    /// <summary>
    /// Checks the storage changes for the "MotionProfileValidationState" key and feeds any hit to
    /// id 60403.
    /// </summary>
    private void HandleMotionProfileValidationChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        var motionProfileValidationState =
            new HashSet<string>() { "MotionProfileValidationState" };
        var allResults = new HashSet<int>() { 60403 };

        var changedNotifications =
            StorageChangeHelper.DoChangesContainRelevantChanges(changes, motionProfileValidationState);
        AddNotifications(notifications, changedNotifications, allResults);
    }

    /// <summary>
    /// Checks for the "MotionProfileValidationResultForProfile" key and feeds any hit to id 60404.
    /// </summary>
    private void HandleMotionProfileValidationResultChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        var motionProfileValidationResult =
            new HashSet<string>() { "MotionProfileValidationResultForProfile" };
        var allResults = new HashSet<int>() { 60404 };

        var changedNotifications =
            StorageChangeHelper.DoChangesContainRelevantChanges(changes, motionProfileValidationResult);
        AddNotifications(notifications, changedNotifications, allResults);
    }
}
