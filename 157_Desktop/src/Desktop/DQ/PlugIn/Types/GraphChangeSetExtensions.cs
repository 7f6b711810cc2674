/*
 * Extension methods on GraphChangeSet that report DRIVE-CLiQ hub and connection changes. Hub
 * queries go to one static DriveCliqHubConfig shared by all calls. Connection changes are the
 * union of four helper queries over "DriveCliqConnection" containers under a given device type,
 * returned as a set of ids.
 */
using System.Diagnostics.CodeAnalysis;
using Desktop.DQ.PlugIn.Types.Article;
using Cyravex.Plugin;
// using Shared.Base.GuidPool.Enums; -- no part declares this namespace and no type from it is used here
using Shared.Common.PlugIn.GraphChangeSetHelper;
using HelperExtensions = Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetExtensions;


namespace Desktop.DQ.PlugIn.Types;

[SuppressMessage("Major Code Smell", "S3267:Loops should be simplified with \"LINQ\" expressions", Justification = "Not to be refactored yet")]
public static class GraphChangeSetExtensions
{
    public static bool IsDriveCliqHubChanged(this GraphChangeSet changes, IReadOnlyAccessor? device)
    {
        // A null device passes a null id through to the hub config.
        return _hubConfig.WereArticleConfigChanges(changes, device?.Id);
    }

    public static HashSet<string> GetDriveCliqHubChanges(this GraphChangeSet changes, string deviceType)
    {
        return _hubConfig.WereArticleConfigChanges(deviceType, changes);
    }

    public static HashSet<string> GetDriveCliqConnectionChanges(this GraphChangeSet changes, string deviceType)
    {
        const string containerProperty = "DriveCliqConnection";
        // Only changes to these container properties count as connection changes. Other properties
        // on the container are ignored.
        string[] relevantPropertiesInConnectionContainer =
        [
            "SubType",
            "Name",
            "CreationTime",
            "IsGenerated",
            "DQComment",
            "DQConfigurationOption",
            "DQCabinetWallCrossingConnector",
            "DQFirstExtensionConnector",
            "DQSecondExtensionConnector",
            "DQBasicBundledCableOrderNumber",
            "DQBasicBundledCableLength",
            "DQBasicBundledCableProviderEndpointId"
        ];

        // Unions changed articles, created or removed articles, created or removed containers, and
        // changes to the listed properties. An id found by more than one query appears once.
        HashSet<string> allChangedConnections = [];
        allChangedConnections.UnionWith(GraphChangeSetHelper.WereArticlesChangedInContainerUnderDevice(deviceType, containerProperty, changes));
        allChangedConnections.UnionWith(GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(deviceType, containerProperty, changes));
        allChangedConnections.UnionWith(GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(deviceType, containerProperty, changes));
        allChangedConnections.UnionWith(HelperExtensions.AreArticleContainerPropertiesChangedInDevice(deviceType, changes, containerProperty, relevantPropertiesInConnectionContainer));

        return allChangedConnections;
    }

    /// <summary>
    /// Holds no device data here and is used only for its change queries.
    /// </summary>
    private static readonly DriveCliqHubConfig _hubConfig = new();
}
