using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;

namespace Desktop.Common.PlugIn.Types;

/// <summary>
/// Facilitates the temporary storage and reconnection of CPD cables when a SIZER device is replaced with another SIZER device
/// in an already existing project (e.g. when updating the firmware version).
/// </summary>
public sealed class CpdConnectionRefresher
{
    private readonly IDevice _device;
    private const string PrimaryArticleProperty = "isPrimaryArticle";

    public CpdConnectionRefresher(IDevice device)
    {
        _device = device;
    }

    /// <summary>
    /// Gets all connections to CPD-side devices from the primary articles of this device.
    /// The source of the connections as well as the connection type and all properties of the connections are stored,
    /// and all these connections are removed from the graph after collecting all this information.
    /// </summary>
    public IReadOnlyList<ConnectionData> GetCpdConnectionsData()
    {
        var primaryArticles = GetPrimaryArticles();

        List<ConnectionData> connectionData = [];
        foreach (var (article, articleIndex) in primaryArticles.Select((a, i) => (a, i)))
        {
            var connections = article.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId);
            foreach (var connection in connections)
            {
                connectionData.Add(new()
                {
                    Source = connection.Source,
                    PrimaryArticleIndex = articleIndex,
                    ConnectionType = connection.ConnectionType,
                    Properties = connection.GetAllProperties().ToList(),
                });

                connection.Disconnect();
            }
        }

        return connectionData;
    }

    /// <summary>
    /// Uses data from a previous <see cref="GetCpdConnectionsData"/> call to re-create the deleted connections.
    /// </summary>
    public void RefreshConnectionsData(IGraph graph, IReadOnlyList<ConnectionData> oldConnectionDatas)
    {
        List<IReadOnlyArticle> primaryArticles = GetPrimaryArticles().ToList();
        foreach (ConnectionData connectionData in oldConnectionDatas)
        {
            if (connectionData.PrimaryArticleIndex >= 0 && connectionData.PrimaryArticleIndex < primaryArticles.Count)
            {
                CreateNewConnection(graph, connectionData.Source, primaryArticles[connectionData.PrimaryArticleIndex], in connectionData);
            }
        }
    }

    private IEnumerable<IReadOnlyArticle> GetPrimaryArticles()
    {
        var allArticles = _device.GetAllArticles();
        // Any non-empty value of "isPrimaryArticle" marks an article as primary.
        return allArticles.Where(a => !string.IsNullOrEmpty(a.GetProperty(PrimaryArticleProperty)));
    }

    private static void CreateNewConnection(
        IGraph graph,
        IReadOnlyAccessor cpdSideDevice,
        IReadOnlyArticle sizerArticle,
        in ConnectionData oldConnectionData)
    {
        // Only sources that are devices can be reconnected; other sources are skipped without
        // notice.
        if (cpdSideDevice is not IReadOnlyDevice readonlyDevice)
        {
            return;
        }

        var writerDevice = graph.GetWriter(readonlyDevice);
        var newConnection = writerDevice.LogicalConnectTo(sizerArticle, LineSideDeviceConstants.LineSideConnectionId, oldConnectionData.ConnectionType);

        // Copies the saved properties one at a time onto the new connection, so it ends up with
        // the same values as the old one.
        foreach (var (propertyName, propertyValue) in oldConnectionData.Properties)
        {
            newConnection.SetProperty(propertyName, propertyValue);
        }
    }

    /// <summary>
    /// Properties is a list snapshot taken before Disconnect, so it still holds the values after
    /// the connection is gone.
    /// </summary>
    public sealed record ConnectionData
    {
        public required IReadOnlyAccessor Source { get; init; }
        public required ConnectionType ConnectionType { get; init; }
        public int PrimaryArticleIndex { get; init; }
        public required List<KeyValuePair<string, string>> Properties { get; init; }
    }
}
