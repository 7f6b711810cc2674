/*
 * Reads and writes the DRIVE-CLiQ logical connections of one connectable source. It uses three
 * LogicalConnectionWrapper instances: module end, motor end and external articles. The port used
 * at each end is stored as the string property "DQPort" on the connection itself. The endpoint
 * getters read only the first connection of their kind.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;


namespace Desktop.DQ.PlugIn.Types;

public sealed class DriveCliqLogicalConnectionWrapper
{
    private readonly LogicalConnectionWrapper _moduleEndConnectionWrapper;
    private readonly LogicalConnectionWrapper _motorEndConnectionWrapper;
    private readonly LogicalConnectionWrapper _externalDQArticleConnectionWrapper;

    /// <summary>
    /// Null when there is no module-end connection or its target is not an article container. Any
    /// further connections are ignored.
    /// </summary>
    public IReadOnlyArticleContainer? ModuleEnd => _moduleEndConnectionWrapper.GetConnections().FirstOrDefault()?.Target as IReadOnlyArticleContainer;

    public IReadOnlyArticleContainer? MotorEnd => _motorEndConnectionWrapper.GetConnections().FirstOrDefault()?.Target as IReadOnlyArticleContainer;

    /// <summary>
    /// Reads the port from the same first connection. With no connection, null is passed to
    /// ParsePort.
    /// </summary>
    public string? ModuleEndPort => ParsePort(_moduleEndConnectionWrapper.GetConnections().FirstOrDefault());

    public string? MotorEndPort => ParsePort(_motorEndConnectionWrapper.GetConnections().FirstOrDefault());

    public DriveCliqLogicalConnectionWrapper(IReadOnlyLogicalConnectable source)
    {
        _moduleEndConnectionWrapper = new LogicalConnectionWrapper(source, LogicalConnectionGuids.DriveCliqModuleEndConnection);
        _motorEndConnectionWrapper = new LogicalConnectionWrapper(source, LogicalConnectionGuids.DriveCliqMotorEndConnection);
        _externalDQArticleConnectionWrapper = new LogicalConnectionWrapper(source, LogicalConnectionGuids.DriveCliqExternalArticleConnection);
    }

    public void ConnectEndpoints(IGraph graph, string? moduleEndId, string? moduleEndPort, string? motorEndId, string? motorEndPort)
    {
        // Clears both ends first, so a repeat call replaces the endpoints instead of adding to
        // them. A null id leaves that end disconnected.
        DisconnectEndpoints();

        if (moduleEndId != null)
        {
            // The callback writes the port onto the newly created connection. A null port is
            // stored as an empty string.
            _moduleEndConnectionWrapper.Connect(graph, moduleEndId, ConnectionType.User, lc => StorePort(lc, moduleEndPort));
        }

        if (motorEndId != null)
        {
            _motorEndConnectionWrapper.Connect(graph, motorEndId, ConnectionType.User, lc => StorePort(lc, motorEndPort));
        }
    }

    public void DisconnectEndpoints()
    {
        _moduleEndConnectionWrapper.DisconnectAll();
        _motorEndConnectionWrapper.DisconnectAll();
    }

    public void ConnectExternalDQArticles(IGraph graph, params IReadOnlyArticle[] externalArticles)
    {
        // A null graph or array returns without change. This method only adds connections and
        // never disconnects existing ones.
        if (graph == null || externalArticles == null)
        {
            return;
        }

        foreach (var article in externalArticles)
        {
            _externalDQArticleConnectionWrapper.Connect(graph, article.Id);
        }
    }

    public IEnumerable<IReadOnlyArticle> GetExternalDQArticles()
    {
        // Targets that are not articles are dropped. The array is a snapshot taken at the time of
        // the call.
        return _externalDQArticleConnectionWrapper.GetConnections()
            .Select(x => x.Target as IReadOnlyArticle)
            .Where(x => x != null)
            .ToArray()!;
    }

    private static void StorePort(IPropertyContainer connection, string? port)
    {
        SerializationHelperCommons.StoreString(connection, "DQPort", port ?? string.Empty);
    }

    private static string? ParsePort(IReadOnlyPropertyContainer? connection)
    {
        return SerializationHelperCommons.RestoreString(connection, "DQPort");
    }
}
