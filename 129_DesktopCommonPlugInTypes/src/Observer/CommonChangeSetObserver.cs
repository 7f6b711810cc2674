using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration;
using Desktop.Common.Infrastructure.Commons.Observer;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Common.PlugIn.Types.Observer;

/// <summary>
/// Checks changes to the graph <see cref="GraphChangeSet"/> and the persistent storage <see cref="PersistentStorageChange"/>
/// and maps them to the respective <see cref="OccurredNotifications"/>.
/// </summary>
public class CommonChangeSetObserver : ChangeSetObserver, ICommonChangeSetObserver
{
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();
        // Only device changes that alter an equipment identifier produce a notification from graph
        // changes.
        HandleEquipmentIdentifierChanges(changeSet, ref changeNotifications);
        return changeNotifications;
    }

    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();

        // Check only for this storage entry keys
        HashSet<string> storageEntriesToCheck =
        [
            "ConfigurationEngineStatus"
        ];

        // Storage changes are filtered to the listed entry keys first; message id 10009 is then
        // passed on with whatever entries changed.
        HashSet<int> logMessageIdsToCheck = [10009];

        var changedEntries = StorageChangeHelper.DoChangesContainRelevantChanges(changes, storageEntriesToCheck);

        AddNotifications(changeNotifications, changedEntries, logMessageIdsToCheck);
        return changeNotifications;
    }

    /// <summary>
    /// Collects the equipment identifier changes of the <see cref="GraphChangeSet.DeviceChanges"/> in the <paramref name="changeSet"/>
    /// and adds the respective notifications.
    /// </summary>
    /// <param name="changeSet">Defines all changes to the graph.</param>
    /// <param name="changeNotifications">Will be filled with detected <see cref="OccurredNotifications"/>.</param>
    private void HandleEquipmentIdentifierChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        var logMessageIdsToCheck = new HashSet<string>();

        // Each equipment identifier change found contributes an entry, and the set drops
        // duplicates before notification 10010 is raised for them.
        logMessageIdsToCheck.UnionWith(EquipmentIdentifierChangeHelper.IsEquipmentIdentifierChange(changeSet.DeviceChanges));

        AddNotifications(changeNotifications, logMessageIdsToCheck, 10010);
    }
}
