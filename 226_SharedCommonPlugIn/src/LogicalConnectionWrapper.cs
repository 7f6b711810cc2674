/*
 * Wraps one read-only connectable item (extensible group, device, article container or article)
 * together with one connection type id, and offers connect, query and disconnect operations
 * limited to logical connections of that type. Connect resolves the target id in the graph, gets a
 * writable view of the source from the same graph, creates the connection and then lets the caller
 * write properties onto it. Every other method works on the source's read-only connection list
 * filtered by the type id. IsDeleted treats a source without a parent, or of an unrecognized kind,
 * as removed: the disconnect methods then do nothing and the queries return empty or false, while
 * ReadFromTarget, ReadFromAllConnections and WriteInto skip that check.
 */
using Cyravex.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.PlugIn;

public class LogicalConnectionWrapper
{
  private readonly IReadOnlyLogicalConnectable _source;
  private readonly Guid _connectionTypeId;

  public LogicalConnectionWrapper(IReadOnlyLogicalConnectable source, Guid connectionTypeId)
  {
    _source = source;
    _connectionTypeId = connectionTypeId;
  }

  public void Connect(IGraph graph, string targetId)
  {
    // The shorter overloads default the connection type to User and pass no property writer.
    Connect(graph, targetId, ConnectionType.User, null);
  }

  public void Connect(IGraph graph, string targetId, Action<ILogicalConnection> writePropertyToConnection)
  {
    Connect(graph, targetId, ConnectionType.User, writePropertyToConnection);
  }

  public void Connect(IGraph graph, string targetId, ConnectionType connectionType)
  {
    Connect(graph, targetId, connectionType, null);
  }

  public void Connect(IGraph graph, string targetId, ConnectionType connectionType, Action<ILogicalConnection> writePropertyToConnection)
  {
    var target = GetTarget(targetId, graph);
    // The target is resolved before the source, so an unknown target id throws before an
    // unsupported source kind does; both failures are ArgumentException.
    var lc = GetConnectable(graph).LogicalConnectTo(target, _connectionTypeId, connectionType);
    // Runs only after the connection exists, so the writer sees the new connection; a null writer
    // is skipped.
    writePropertyToConnection?.Invoke(lc);
  }

  public IEnumerable<ILogicalConnection> GetConnections()
  {
    // A detached source yields a new empty list instead of querying its connections.
    return IsDeleted()
      ? new List<ILogicalConnection>()
      : _source.GetLogicalConnections(_connectionTypeId);
  }

  public T ReadFromTarget<T>(string targetId, Func<ILogicalConnection, T> reader)
  {
    // First throws InvalidOperationException when no connection of this type points at targetId;
    // there is no detached check here.
    return reader(_source.GetLogicalConnections(_connectionTypeId).First(lc => lc.Target.Id == targetId));
  }

  public IEnumerable<T> ReadFromAllConnections<T>(Func<IEnumerable<ILogicalConnection>, IEnumerable<T>> reader)
  {
    return reader(_source.GetLogicalConnections(_connectionTypeId));
  }

  public void Disconnect(string targetId)
  {
    if (IsDeleted())
    {
      return;
    }

    // Throws InvalidOperationException if no connection of this type points at targetId.
    _source.GetLogicalConnections(_connectionTypeId).First(lc => lc.Target.Id == targetId).Disconnect();
  }

  public void Disconnect(Func<ILogicalConnection, bool> predicate)
  {
    if (IsDeleted())
    {
      return;
    }

    // ToArray takes a snapshot so the loop does not enumerate the live sequence while
    // disconnecting from it.
    foreach (var logicalConnection in _source.GetLogicalConnections(_connectionTypeId).Where(predicate).ToArray())
    {
      logicalConnection.Disconnect();
    }
  }

  public void DisconnectAll()
  {
    if (IsDeleted())
    {
      return;
    }

    foreach (var logicalConnection in _source.GetLogicalConnections(_connectionTypeId).ToArray())
    {
      logicalConnection.Disconnect();
    }
  }

  public bool IsExists(string targetId)
  {
    return !IsDeleted() && _source.GetLogicalConnections(_connectionTypeId).Any(lc => lc.Target.Id == targetId);
  }

  public bool HasConnections()
  {
    return !IsDeleted() && _source.GetLogicalConnections(_connectionTypeId).Any();
  }

  private bool IsDeleted()
  {
    // Each kind counts as deleted when its parent link is null; any other kind of source is always
    // reported as deleted.
    return _source switch
    {
      IReadOnlyExtensibleGroup extensibleGroup => extensibleGroup.GetParent() == null,
      IReadOnlyDevice device => device.GetGroup() == null,
      IReadOnlyArticleContainer articleContainer => articleContainer.GetDevice() == null,
      IReadOnlyArticle article => article.GetParentContainer() == null,
      _ => true
    };
  }

  public void WriteInto(string targetId, Action<ILogicalConnection> write)
  {
    // Same lookup as ReadFromTarget: throws if no connection of this type points at targetId.
    write(_source.GetLogicalConnections(_connectionTypeId).First(lc => lc.Target.Id == targetId));
  }

  private ILogicalConnectable GetConnectable(IGraph graph)
  {
    // Uses the same type switch as IsDeleted; a source outside those four kinds throws here, so
    // Connect works only for them.
    return _source switch
    {
      IReadOnlyExtensibleGroup extGroup => graph.GetWriter(extGroup),
      IReadOnlyDevice device => graph.GetWriter(device),
      IReadOnlyArticleContainer ac => graph.GetWriter(ac),
      IReadOnlyArticle article => graph.GetWriter(article),
      _ => throw new ArgumentException($"{_source} is not a device nor an extensible group.")
    };
  }

  private static IReadOnlyAccessor GetTarget(string itemId, IGraph graph)
  {
    // Kinds are tried in the order group, device, article container, article, and the first hit
    // wins; an id found as both a group and a device resolves to the group.
    IReadOnlyAccessor readOnlyAccessor = graph.GetExtensibleGroup(itemId);
    readOnlyAccessor ??= graph.GetDevice(itemId);
    readOnlyAccessor ??= graph.GetArticleContainer(itemId);
    readOnlyAccessor ??= graph.GetArticle(itemId);
    if (readOnlyAccessor == null)
    {
      throw new ArgumentException($"{itemId} is not a valid target.");
    }

    return readOnlyAccessor;
  }
}
