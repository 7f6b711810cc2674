/*
 * Turns graph change sets and persistent-storage changes into sets of notifications for DRIVE-CLiQ
 * data. For graph changes, it gathers changed ids for hubs, additional articles and connections.
 * Each category is searched under both the control unit and the frequency converter device types
 * and unioned. Each union goes to the inherited AddNotifications with that category's numeric
 * code. Storage changes are matched only against a fixed list of topology-related value names.
 * Each call builds a fresh result set, so nothing carries over between calls.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Desktop.Common.Infrastructure.Commons;
using Desktop.DQ.Infrastructure.Adapter.Interfaces;
using Desktop.DQ.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
// using Shared.Base.GuidPool.Enums; -- no part declares this namespace and no type from it is used here


namespace Desktop.DQ.PlugIn.Types;

public sealed class DriveCliqChangeSetObserver : ChangeSetObserver, IDriveCliqChangeSetObserver
{
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        // All three handlers add into this one set, so the result covers hub, additional article
        // and connection changes together.
        var changeNotifications = new HashSet<OccurredNotifications>();

        HandleHubChanges(changeSet, changeNotifications);
        HandleAdditionalArticleChanges(changeSet, changeNotifications);
        HandleConnectionChanges(changeSet, changeNotifications);

        return changeNotifications;
    }

    /// <summary>
    /// Device type ids are kept as strings because the change queries take string device types.
    /// </summary>
    private readonly string _cuDeviceTypeId = Guids4Plugin.ControlUnitDeviceTypeId.ToString();
    private readonly string _freqConvDeviceTypeId = Guids4Plugin.FrequencyConverterDeviceTypeId.ToString();

    private void HandleConnectionChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Connection changes are reported under code 91001.
        var nofications = new HashSet<int> { 91001 };
        var changesUnderCu = changeSet.GetDriveCliqConnectionChanges(_cuDeviceTypeId);
        var changesUnderFreqConv = changeSet.GetDriveCliqConnectionChanges(_freqConvDeviceTypeId);
        // The union lists a connection changed under both device types only once.
        var allChangedConnections = new HashSet<string>();
        allChangedConnections.UnionWith(changesUnderCu);
        allChangedConnections.UnionWith(changesUnderFreqConv);
        AddNotifications(changeNotifications, allChangedConnections, nofications);
    }

    private void HandleHubChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var nofications = new HashSet<int> { 91002 };
        // A new config per call. Only its change query is used, and nothing is restored from a
        // device.
        var config = new DriveCliqHubConfig();
        var changesUnderCu = config.WereArticleConfigChanges(_cuDeviceTypeId, changeSet);
        var changesUnderFreqConv = config.WereArticleConfigChanges(_freqConvDeviceTypeId, changeSet);

        var allChanges = new HashSet<string>();
        allChanges.UnionWith(changesUnderCu);
        allChanges.UnionWith(changesUnderFreqConv);

        AddNotifications(changeNotifications, allChanges, nofications);
    }

    private void HandleAdditionalArticleChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Additional article changes are reported under code 91000, and hub changes above under
        // 91002.
        var notifications = new HashSet<int> { 91000 };
        var config = new DriveCliqAdditionalArticlesConfig();
        var changesUnderCu = config.WereArticleConfigChanges(_cuDeviceTypeId, changeSet);
        var changesUnderFreqConv = config.WereArticleConfigChanges(_freqConvDeviceTypeId, changeSet);

        var allChanges = new HashSet<string>();
        allChanges.UnionWith(changesUnderCu);
        allChanges.UnionWith(changesUnderFreqConv);

        AddNotifications(changeNotifications, allChanges, notifications);
    }

    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var changeNotifications = new HashSet<OccurredNotifications>();
        HandleTopologyValidationChanges(changes, changeNotifications);
        return changeNotifications;
    }

    private void HandleTopologyValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> valueChangeNotifications)
    {
        // A storage change counts only if it touches one of these value names. Changes to any
        // other name produce no notification.
        var valueChangeNames = new HashSet<string>
        {
            "DriveCliqUnusedEndpoints",
            "DriveCliqConnections",
            "TopologyAvailableData",
            "DriveObjectsCount",
            "DriveObjectsCountPerLine",
            "ExtendedOrAdvancedSafetyCount",
            "HubCount",
            "MaxHighPerformanceTMCount"
        };

        var notifications = new HashSet<int> { 91003 };
        // The result goes to AddNotifications in the same way as the changed id sets from graph
        // changes.
        var validationResult = StorageChangeHelper.DoChangesContainRelevantChanges(changes, valueChangeNames);
        AddNotifications(valueChangeNotifications, validationResult, notifications);
    }
}
