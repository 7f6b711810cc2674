/*
 * Turns persistent-storage change records into load-group notification flags. CheckStorageChanges
 * creates one result set and runs seven handlers in a fixed order over the same change array. Each
 * handler passes its own list of property names to
 * StorageChangeHelper.DoChangesContainRelevantChanges. It then hands the resulting locations, one
 * LoadGroupDataChangeFlags value and the shared set to AddNotifications. CheckGraphChanges only
 * checks for null; otherwise it returns an empty set.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Desktop.Load.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System.Diagnostics.CodeAnalysis;

namespace Desktop.Load.PlugIn.Types;

/// <summary>
/// Graph changes produce no notifications here; only the storage path yields flags.
/// </summary>
public class LoadGroupChangeSetObserver : ChangeSetObserver, ILoadGroupChangeSetObserver
{
    /// <summary>
    /// checks the given <see cref="GraphChangeSet"/> for relevant changes.
    /// </summary>
    /// <param name="changeSet">the changeset</param>
    /// <returns>a set containing the changes that were found.</returns>
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet) =>
        changeSet is null
            ? throw new ArgumentNullException(nameof(changeSet))
            : new HashSet<OccurredNotifications>();

    /// <summary>
    /// The result is the HashSet filled by the handlers, returned through the read-only interface
    /// type.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        // This is the only state the handlers share: each receives this set and the original
        // array, and never sees another handler's located changes.
        var notifications = new HashSet<OccurredNotifications>();

        // Each call covers one flag, so adding a new flag means writing one more handler and
        // calling it here.
        HandleDiscretizationStateChanges(changes, notifications);
        HandleElectricalBrakeValidationChanges(changes, notifications);
        HandleElectricalBrakeValidationResultChanges(changes, notifications);
        HandleCalculateRadialForceResultChanges(changes, notifications);
        HandleLoadCharacteristicsValidationChanges(changes, notifications);
        HandleLoadCharacteristicsValidationResultChanges(changes, notifications);
        // This last handler watches four properties, three of which the earlier handlers also
        // watch, so a single stored change can raise two different flags.
        HandleLoads4MotorDimensioningChanges(changes, notifications);

        return notifications;
    }

    private void HandleDiscretizationStateChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        // Property names are matched as plain strings, so renaming the stored property without
        // updating this entry silently stops this flag.
        HashSet<string> discretizationDataProperties =
        [
            // Discretization State
            "ValidationState_DiscretizedLoad"
        ];

        // The flag is cast to int because the notification set passed to AddNotifications is typed
        // by integer values, not by the enum.
        var discretizationNotification = new HashSet<int>
        {
            (int)LoadGroupDataChangeFlags.LoadGroupDiscretizationState
        };

        // Returns the locations of changes that touch any of the listed property names;
        // AddNotifications gets these with the flag set.
        var discretizationLocations = StorageChangeHelper.DoChangesContainRelevantChanges(changes,
            discretizationDataProperties);

        AddNotifications(notifications, discretizationLocations, discretizationNotification);
    }

    private void HandleElectricalBrakeValidationChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        // "ElectricalBrakeValidationState" is also in the dimensioning handler's list, so a change
        // to it raises this flag and the load-cycle dimensioning flag.
        HashSet<string> electricBrakeValidationDataProperties =
        [
            // Electrical brake load validation state
            "ElectricalBrakeValidationState"
        ];

        var electricBrakeValidationNotation = new HashSet<int>
        {
            (int)LoadGroupDataChangeFlags.LoadGroupElectricalBrakeValidationState
        };

        var electricBrakeValidationLocations = StorageChangeHelper.DoChangesContainRelevantChanges(changes,
            electricBrakeValidationDataProperties);

        AddNotifications(notifications, electricBrakeValidationLocations, electricBrakeValidationNotation);
    }

    private void HandleElectricalBrakeValidationResultChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        // This is the validation result property, kept separate from the validation state property
        // above so the two map to different flags.
        HashSet<string> electricBrakeValidationResultDataProperties =
        [
            // Electrical brake load validation result
            "ElectricalBrakeValidationResultForData"
        ];

        var electricBrakeValidationResultNotation = new HashSet<int>
        {
            (int)LoadGroupDataChangeFlags.LoadGroupElectricalBrakeValidationResultState
        };

        var electricBrakeValidationResultLocations = StorageChangeHelper.DoChangesContainRelevantChanges(changes,
            electricBrakeValidationResultDataProperties);

        AddNotifications(notifications,
            electricBrakeValidationResultLocations,
            electricBrakeValidationResultNotation);
    }

    private void HandleCalculateRadialForceResultChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        // "CalculatedRadialForce" also appears in the dimensioning handler's list.
        HashSet<string> calculateRadialForceResultDataProperties =
        [
            // Calculate Radial Force
            "CalculatedRadialForce"
        ];

        // The radial-force result maps to the calculation-state flag.
        var calculateRadialForceResultNotation = new HashSet<int>
        {
            (int)LoadGroupDataChangeFlags.LoadGroupRadialForceCalculationState
        };

        var calculateRadialForceResultDataLocations = StorageChangeHelper.DoChangesContainRelevantChanges(changes,
            calculateRadialForceResultDataProperties);

        AddNotifications(notifications,
            calculateRadialForceResultDataLocations,
            calculateRadialForceResultNotation);
    }

    private void HandleLoadCharacteristicsValidationChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        // This watches the validation state, not the result; the result property is handled in the
        // next method under a separate flag.
        HashSet<string> loadCharacteristicsValidationResultDataProperties =
        [
            // Load Characteristic
            "LoadCharacteristicValidationState"
        ];

        var loadCharacteristicsValidationResultNotation = new HashSet<int>
        {
            (int)LoadGroupDataChangeFlags.LoadGroupLoadCharacteristicValidationState
        };

        var loadCharacteristicsValidationResultDataLocations =
            StorageChangeHelper.DoChangesContainRelevantChanges(
                changes,
                loadCharacteristicsValidationResultDataProperties);

        AddNotifications(notifications,
            loadCharacteristicsValidationResultDataLocations,
            loadCharacteristicsValidationResultNotation);
    }

    private void HandleLoadCharacteristicsValidationResultChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        // Changes to "ValidatedLoadCharacteristic" raise only the validation-result flag; this
        // property is not in the dimensioning list.
        HashSet<string> loadCharacteristicsValidationResultDataProperties =
        [
            // Load Characteristic
            "ValidatedLoadCharacteristic"
        ];

        var loadCharacteristicsValidationResultNotation = new HashSet<int>
        {
            (int)LoadGroupDataChangeFlags.LoadGroupLoadCharacteristicValidationResultState
        };

        var loadCharacteristicsValidationResultDataLocations =
            StorageChangeHelper.DoChangesContainRelevantChanges(
                changes,
                loadCharacteristicsValidationResultDataProperties);

        AddNotifications(notifications,
            loadCharacteristicsValidationResultDataLocations,
            loadCharacteristicsValidationResultNotation);
    }

    private void HandleLoads4MotorDimensioningChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        // A change matches if it touches any one of these names. For example, a change to
        // "LoadCharacteristicValidationState" is found here and also by the load-characteristic
        // validation handler. That handler adds its own flag, and this handler adds the
        // dimensioning flag.
        HashSet<string> loadCyclesForDimensioningValidationResultDataProperties =
        [
            // Load Cycles For Dimensioning
            "ValidationState_LoadCycle4Dimensioning",
            "ElectricalBrakeValidationState",
            "LoadCharacteristicValidationState",
            "CalculatedRadialForce"
        ];

        var loadCyclesForDimensioningValidationResultNotation = new HashSet<int>
        {
            (int)LoadGroupDataChangeFlags.LoadGroupLoadCycles4DimensioningValidationResultState
        };

        var loadCyclesForDimensioningValidationResultDataLocations =
            StorageChangeHelper.DoChangesContainRelevantChanges(
                changes,
                loadCyclesForDimensioningValidationResultDataProperties);

        // All four property matches collapse into the same single flag, so this handler gives no
        // sign of which property changed.
        AddNotifications(notifications,
            loadCyclesForDimensioningValidationResultDataLocations,
            loadCyclesForDimensioningValidationResultNotation);
    }
}
