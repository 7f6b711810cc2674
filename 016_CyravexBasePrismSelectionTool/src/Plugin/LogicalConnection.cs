/*
 * Wraps an edge of the solution graph as an ILogicalConnection and offers static helpers to create
 * and list such connections. A connection is either built from two accessors, whose nodes are
 * looked up by id, or wraps an existing edge. Its name and connection type id are stored as string
 * properties on the edge itself. Creating an instance does not change the graph: AddToGraph
 * inserts the edge, RemoveFromGraph or Disconnect removes it, and Connect creates and inserts in
 * one step. GetConnections reads a node's outgoing and incoming edges and keeps those with a
 * non-empty connection type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal sealed class LogicalConnection : ILogicalConnection
{
    /// <summary>
    /// Returned as the connection type id for Connection edges of type IoDevice that carry no
    /// ConnectionTypeId property.
    /// </summary>
    public static readonly Guid IoControllerConnectionGuid = new("1B357845-B0A3-4E3A-A03A-CD10A90F053B");

    private readonly IGraphAccessorFactory _factory;
    private readonly IGraphAccessorServices _graphServices;
    private readonly Edge _edge;

    public LogicalConnection(IReadOnlyAccessor source, IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType connectionType,
        IGraphAccessorServices graphServices)
    {
        _factory = new GraphAccessorFactory();
        var sourceNode = graphServices.SolutionGraph.GetIdentifiable<Identifiable>(source.Id);
        var targetNode = graphServices.SolutionGraph.GetIdentifiable<Identifiable>(target.Id);
        // The connection kind is mapped to an aggregation type. A kind other than Shared or
        // Composite maps to undefined, and reading ConnectionType afterwards would then throw.
        _edge = new IdentifiableAssociation { Target = targetNode, Source = sourceNode, Aggregation = LogicalConnectionHelper.Map(connectionType) };
        _graphServices = graphServices;
        // This must follow the assignment of _edge, because the init accessor writes the id onto
        // the edge as a property.
        ConnectionTypeId = connectionTypeId;
    }

    public LogicalConnection(Edge edge, IGraphAccessorServices graphServices)
    {
        _edge = edge;
        _factory = new GraphAccessorFactory();
        _graphServices = graphServices;
    }

    public Guid ConnectionTypeId
    {
        get
        {
            // A stored property wins, and a stored value that is not a valid Guid string makes the
            // Guid constructor throw a FormatException. Otherwise the IoDevice rule applies, and
            // anything else gives Guid.Empty, which GetConnections treats as not a logical
            // connection.
            string? propertyValue = GetProperty("ConnectionTypeId");

            if (propertyValue != null)
            {
                return new Guid(propertyValue);
            }

            var connection = _edge as Connection;
            if (connection != null && connection.ConnectionType == "IoDevice")
            {
                return IoControllerConnectionGuid;
            }

            return Guid.Empty;
        }
        private init => SetProperty("ConnectionTypeId", value.ToString());

    }

    public string? Name
    {
        get => GetProperty("Name");
        set => SetProperty("Name", value);
    }

    /// <summary>
    /// Each read builds a new read-only accessor through the factory. An endpoint that is not an
    /// Identifiable is passed on as null.
    /// </summary>
    public IReadOnlyAccessor Target => _factory.ReadOnly(_graphServices, _edge.Target as Identifiable);

    public IReadOnlyAccessor Source => _factory.ReadOnly(_graphServices, _edge.Source as Identifiable);

    public ConnectionType ConnectionType => LogicalConnectionHelper.Map(_edge.Aggregation);

    public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
    {
        return _edge.GetPropertyDictionary().Select(k => new KeyValuePair<string, string>(k.Key, k.Value?.ToString())!);
    }

    public string? GetProperty(string key)
    {
        // With no matching key, FirstOrDefault returns the default pair, whose Value is null, so a
        // missing property reads as null.
        return GetAllProperties().FirstOrDefault(p => p.Key == key).Value;
    }

    public void RemoveProperty(string key)
    {
        ((IKeyValueContainer<string, object>)_edge).RemoveProperty(key);
    }

    public void SetProperty(string key, string value)
    {
        var container = (IKeyValueContainer<string, object>)_edge;
        // An existing key is removed first so that the new value replaces it.
        if (container.ContainsKey(key))
        {
            container.RemoveProperty(key);
        }

        container.AddProperty(key, value);
    }

    public void AddToGraph()
    {
        _graphServices.SolutionGraph.AddEdge(_edge);
    }

    public void RemoveFromGraph()
    {
        _graphServices.SolutionGraph.RemoveEdges([_edge]);
    }

    public void Disconnect()
    {
        this.RemoveFromGraph();
    }
}

internal static class LogicalConnectionHelper
{
    public static ILogicalConnection Connect(IReadOnlyAccessor source, IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type,
        IGraphAccessorServices services)
    {
        var connection = new LogicalConnection(source, target, connectionTypeId, type, services);
        connection.AddToGraph();
        return connection;
    }

    public static IEnumerable<ILogicalConnection> GetConnections(IReadOnlyAccessor accessor, Guid connectionTypeId, IGraphAccessorServices services)
    {
        return GetConnections(accessor, services).Where(c => c.ConnectionTypeId == connectionTypeId);
    }

    public static IEnumerable<ILogicalConnection> GetConnections(IReadOnlyAccessor accessor, IGraphAccessorServices services)
    {
        var node = services.SolutionGraph.GetNode(accessor.Id);

        // The method is a lazy iterator, so the graph is queried only once the result is
        // enumerated. Each edge list is copied with ToList before its loop runs.
        var connections = services.SolutionGraph
            .GetOutgoingEdges(node, AggregationType.undefined).ToList();
        foreach (var edge in connections)
        {
            // Only edges that start at this node are taken from the outgoing list. The incoming
            // loop below applies the matching check on the target.
            if (edge.Source == node)
            {
                var connection = new LogicalConnection(edge as Edge, services);
                if (connection.ConnectionTypeId != Guid.Empty)
                {
                    yield return connection;
                }
            }
        }

        var incomingEdges = services.SolutionGraph
            .GetIncomingEdges(node, AggregationType.undefined).ToList();
        foreach (var edge in incomingEdges)
        {
            if (edge.Target == node)
            {
                var connection = new LogicalConnection(edge as Edge, services);
                if (connection.ConnectionTypeId != Guid.Empty)
                {
                    yield return connection;
                }
            }
        }
    }

    /// <summary>
    /// Any aggregation type other than association or composite, undefined included, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static ConnectionType Map(AggregationType type)
    {
        return type switch
        {
            AggregationType.association => ConnectionType.Shared,
            AggregationType.composite => ConnectionType.Composite,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };
    }

    public static AggregationType Map(ConnectionType type)
    {
        return type switch
        {
            ConnectionType.Shared => AggregationType.association,
            ConnectionType.Composite => AggregationType.composite,
            _ => AggregationType.undefined
        };
    }
}
