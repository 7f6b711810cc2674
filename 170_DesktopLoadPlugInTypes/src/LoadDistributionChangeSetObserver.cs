/*
 * Turns group changes in a graph change set into load distribution notifications.
 * CheckGraphChanges runs eight handlers over one shared result set. Two handlers react to gantry
 * or main-sub axes being created or removed. Three check axis groups for a change to one named
 * property each. Three check gantry or main-sub groups through the helper's child-groups variant.
 * Each handler copies the returned ids into a HashSet and passes them with its codes to the
 * inherited AddNotifications. Storage changes yield nothing.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Desktop.Load.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Load.PlugIn.Types;

public class LoadDistributionChangeSetObserver : ChangeSetObserver, ILoadDistributionChangeSetObserver
{
    /// <summary>
    /// One group can be reported by several handlers. For example, an axis group whose
    /// "NumberOfMotors" and "MaxLoadDistribution" both changed is passed to AddNotifications twice,
    /// once with each code.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();
        HandleGantrySelectionChanges(changeSet, changeNotifications);
        HandleMainSubSelectionChanges(changeSet, changeNotifications);
        HandleGroupDriveSelectionChanges(changeSet, changeNotifications);
        HandleNumberOfMotorsChanges(changeSet, changeNotifications);
        HandleMaxLoadDistributionChanges(changeSet, changeNotifications);
        HandleLoadDistributionOfAsymmetricPayloadChanges(changeSet, changeNotifications);
        HandleLoadDistributionOfMovingLoadChanges(changeSet, changeNotifications);
        HandleTensionTorqueChanges(changeSet, changeNotifications);

        return changeNotifications;
    }

    private void HandleGantrySelectionChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_GantrySelectionChanged
        };

        // The whole change set goes to the helper and no property name is given, so this reacts to
        // axes being created or removed rather than to property edits.
        var groupIds = GraphChangeSetHelper.GantryAxesCreatedOrRemoved(changeSet);

        // Copying into a HashSet drops duplicate ids before AddNotifications receives them.
        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    private void HandleMainSubSelectionChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_MainSubSelectionChanged
        };

        // Same pattern as the gantry check, for main-sub axes.
        var groupIds = GraphChangeSetHelper.MainSubAxesCreatedOrRemoved(changeSet);

        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    private void HandleGroupDriveSelectionChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var occurredNotifications = new HashSet<string>
        {
            "GroupDriveSelection"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_GroupDriveSelectionChanged
        };

        // The helper is asked only about groups of the axis group type, matched by that type's
        // Guid string, whose "GroupDriveSelection" changed.
        var groupIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            occurredNotifications, Guids4Plugin.AxisGroupTypeId.ToString(), changeSet.GroupChanges);

        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    private void HandleNumberOfMotorsChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var occurredNotifications = new HashSet<string>
        {
            "NumberOfMotors"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_NumberOfMotorsChanged
        };

        // Same axis group type query as the group drive check, with a different property name.
        var groupIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            occurredNotifications, Guids4Plugin.AxisGroupTypeId.ToString(), changeSet.GroupChanges);

        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    private void HandleMaxLoadDistributionChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var occurredNotifications = new HashSet<string>
        {
            "MaxLoadDistribution"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_MaxLoadDistributionChanged
        };

        // Same axis group type query, for "MaxLoadDistribution".
        var groupIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            occurredNotifications, Guids4Plugin.AxisGroupTypeId.ToString(), changeSet.GroupChanges);

        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    private void HandleLoadDistributionOfAsymmetricPayloadChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var occurredNotifications = new HashSet<string>
        {
            "LoadDistributionOfAsymmetricPayload"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_LoadDistributionOfAsymmetricPayloadChanged
        };

        // The property is checked on the gantry group type. The ids come from the helper's
        // GetChildGroupsIfHasAnyOfPropertiesChangedForGroupType, not from the plain group-type
        // check used for axis properties.
        var groupIds = GraphChangeSetHelper.GetChildGroupsIfHasAnyOfPropertiesChangedForGroupType(
            occurredNotifications, Guids4Plugin.GantryGroupTypeId.ToString(), changeSet.GroupChanges);

        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    private void HandleLoadDistributionOfMovingLoadChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var occurredNotifications = new HashSet<string>
        {
            "LoadDistributionOfMovingLoad"
        };

        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_LoadDistributionOfMovingLoadChanged
        };

        // The same child-groups query, here on the main-sub group type.
        var groupIds = GraphChangeSetHelper.GetChildGroupsIfHasAnyOfPropertiesChangedForGroupType(
            occurredNotifications, Guids4Plugin.MainSubGroupTypeId.ToString(), changeSet.GroupChanges);

        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    private void HandleTensionTorqueChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        var occurredNotifications = new HashSet<string>
        {
            "TensionTorque"
        };

        // Tension torque is the only handler in this observer that also raises
        // N_LoadDataMayHaveChanged.
        var notificationsForNotification = new HashSet<int>
        {
            (int)ESimNotifications.N_TensionTorqueChanged,
            (int)ESimNotifications.N_LoadDataMayHaveChanged
        };

        // Like the moving-load check, this queries the main-sub group type through the
        // child-groups variant.
        var groupIds = GraphChangeSetHelper.GetChildGroupsIfHasAnyOfPropertiesChangedForGroupType(
            occurredNotifications, Guids4Plugin.MainSubGroupTypeId.ToString(), changeSet.GroupChanges);

        AddNotifications(changeNotifications, new HashSet<string>(groupIds), notificationsForNotification);
    }

    /// <summary>
    /// Storage changes are ignored. Every call returns a new empty set.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        return new HashSet<OccurredNotifications>();
    }
}
