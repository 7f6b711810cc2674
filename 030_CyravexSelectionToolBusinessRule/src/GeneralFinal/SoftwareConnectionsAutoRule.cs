/*
 * Removes surplus software connections from the solution graph. When takes the first object of
 * each entry recorded in the current change-tracking transaction, keeps the software-type
 * connections, and fires only if there are any. Then walks a snapshot of all graph connections and
 * checks the connection mode at both ends of each software connection. Where a mode's limit is
 * exceeded, it queues the connections that were not recorded, so the newly changed ones win. Then
 * needs When to have filled the changed list first.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.SoftwareConnections;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Entfernt unnötige Softwareverbindungen.
/// </summary>
public class SoftwareConnectionsAutoRule : BaseRule
{
    #region Variables

    /// <summary>
    /// These are the software connections recorded in the current transaction, filled by When.
    /// DeleteOldConnection never queues them for removal.
    /// </summary>
    private List<Connection> _changedConnections;
    /// <summary>
    /// Removal queue for one Then pass. It is reset at the start of each pass and may hold
    /// duplicates.
    /// </summary>
    private List<Connection> _connectionsToRemove;

    #endregion

    #region Methods

    private void CheckConnection(Connection connection)
    {
        if (!SoftwareConnectionsHelper.SoftwareConnectionTypes.Contains(connection.ConnectionType))
        {
            return;
        }

        // Both endpoints must be devices; a connection with any other source or target throws here
        // instead of being skipped.
        var source = connection.Source as Device;
        var target = connection.Target as Device;
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(target, nameof(target));
        var softwareDevice = SoftwareConnectionsHelper.GetSoftwareDevice(ProductService, source, target);
        var otherDevice = softwareDevice == source ? target : source;
        // The checked connection is left out of both lists so they hold only the other same-type
        // connections; RepairConnections adds it back before deciding.
        var softwareConnections =
                ConnectionHelper.GetAllConnections(SolutionGraph, softwareDevice, connection.ConnectionType)
                                .Where(conn => conn != connection).ToList();
        var otherConnections = ConnectionHelper.GetAllConnections(SolutionGraph, otherDevice, connection.ConnectionType)
                                               .Where(conn => conn != connection).ToList();
        var softwareConnectionMode = SoftwareConnectionsHelper.GetConnectionMode(ProductService, softwareDevice, connection.ConnectionType);
        var otherConnectionMode = SoftwareConnectionsHelper.GetConnectionMode(ProductService, otherDevice, connection.ConnectionType);

        // Each end is judged by its own mode, so one connection can trigger repairs at both ends.
        if (softwareConnectionMode != SoftwareConnectionMode.Multiple && softwareConnections.Any())
        {
            RepairConnections(connection, softwareDevice, softwareConnectionMode, softwareConnections);
        }

        if (otherConnectionMode != SoftwareConnectionMode.Multiple && otherConnections.Any())
        {
            RepairConnections(connection, otherDevice, otherConnectionMode, otherConnections);
        }
    }

    /// <summary>
    /// Takes the device type of the far endpoint as seen from thisDevice: the source when
    /// thisDevice is the target, otherwise the target.
    /// </summary>
    private static ConnectionInfo CreateConnectionInfo(Connection connection, Device thisDevice)
    {
        return new ConnectionInfo(
            (connection.Target as Device == thisDevice ? (Device)connection.Source : (Device)connection.Target).DeviceTypeId,
            connection);
    }

    private void DeleteOldConnection(IEnumerable<Connection> allConnections)
    {
        // Queues every connection that was not recorded. Example in Single mode: old B plus newly
        // recorded A gives {B, A}, and only B is queued. If both were recorded, nothing is
        // removed.
        var connectionsToDelete = allConnections.Where(conn => !_changedConnections.Contains(conn)).ToList();
        _connectionsToRemove.AddRange(connectionsToDelete);
    }

    private List<Connection> GetChangedConnections()
    {
        // The first item of each recorded entry is taken as the changed object; items that are not
        // software-type connections are dropped.
        return FactLocator.ResolveGlobal<IChangeTrackingService>()
                          .Manager.Transaction.RecordingStrategy.RecordedObjects.Select(list => list.ToList())
                          .Select(list => list[0])
                          .OfType<Connection>().Where(conn => SoftwareConnectionsHelper.SoftwareConnectionTypes.Contains(conn.ConnectionType))
                          .ToList();
    }

    private void RepairConnections(Connection connection, Device thisDevice, SoftwareConnectionMode connectionMode, IEnumerable<Connection> otherConnections)
    {
        ConnectionInfo CreateConnectionInfo(Connection conn)
        {
            return SoftwareConnectionsAutoRule.CreateConnectionInfo(conn, thisDevice);
        }

        var allConnections = new List<Connection>(otherConnections) { connection };

        switch (connectionMode)
        {
            case SoftwareConnectionMode.Single:
                DeleteOldConnection(allConnections);
                break;
            case SoftwareConnectionMode.OneForType:
                {
                    var connectionInfos = allConnections.Select(CreateConnectionInfo);
                    // Groups by far-end device type, and only groups larger than one exceed the
                    // limit. Example: links to two devices of type X and one of type Y queue the
                    // unrecorded X links and leave Y alone.
                    foreach (var connectionGroup in connectionInfos.GroupBy(connInfo => connInfo.DeviceType))
                    {
                        if (connectionGroup.Count() > 1)
                        {
                            DeleteOldConnection(connectionGroup.Select(connInfo => connInfo.Connection).ToList());
                        }
                    }
                    break;
                }
            case SoftwareConnectionMode.Multiple:
                return;
            default:
                throw new ArgumentOutOfRangeException(nameof(connectionMode));
        }
    }
    #endregion

    #region Rule methods

    public override void Then()
    {
        _connectionsToRemove = new List<Connection>();
        // ToList takes a snapshot, and removal waits until after the loop, so the graph stays
        // unchanged while connections are checked.
        foreach (var connection in SolutionGraph.GetIdentifiableAssociations<Connection>().ToList())
        {
            CheckConnection(connection);
        }
        // A connection reached from several checks can be queued more than once, hence Distinct.
        ConnectionHelper.Remove(SolutionGraph, _connectionsToRemove.Distinct().ToArray());

        this.MarkAsDone<SoftwareConnectionsAutoRule>();
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        _changedConnections = GetChangedConnections();
        return _changedConnections.Any();
    }
    #endregion
}

/// <summary>
/// A value pair used only for grouping in OneForType mode: a connection and the device type id of
/// its far endpoint.
/// </summary>
internal struct ConnectionInfo
{
    #region Index

    public ConnectionInfo(string deviceType, Connection connection)
    {
        DeviceType = deviceType;
        Connection = connection;
    }

    #endregion

    #region Properties

    public Connection Connection { get; }

    public string DeviceType { get; }

    #endregion
}
