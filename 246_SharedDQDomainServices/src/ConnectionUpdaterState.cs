/*
 * Tracks an ordered list of DriveCliq connections, each flagged for whether it must be updated.
 * Update swaps a connection in place and flags it, and both properties build new arrays from the
 * current list on every read.
 */
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices;

internal sealed class ConnectionUpdaterState
{
    private readonly ConnectionState[] _connectionStates;
    
    public DriveCliqConnection[] AllConnections => GetAllConnections();
    public DriveCliqConnection[] ConnectionsToUpdate => GetConnectionsToUpdate();

    public ConnectionUpdaterState(IEnumerable<DriveCliqConnection> allConnections, IEnumerable<DriveCliqConnection> connectionsToUpdate)
    {
        ArgumentNullException.ThrowIfNull(allConnections);
        ArgumentNullException.ThrowIfNull(connectionsToUpdate);
        
        // A connection is flagged when connectionsToUpdate contains it by default equality; that
        // sequence is re-enumerated once per connection.
        _connectionStates = allConnections.Select(c => new ConnectionState(c, connectionsToUpdate.Contains(c))).ToArray();
    }

    public void Update(DriveCliqConnection oldConnection, DriveCliqConnection newConnection)
    {
        var index = Array.FindIndex(_connectionStates, s => s.Connection.Equals(oldConnection));
        // An old connection not found in the list is ignored, so the list never grows.
        if (index != -1)
        {
            _connectionStates[index] = new ConnectionState(newConnection, true);
        }
    }

    private DriveCliqConnection[] GetAllConnections() => _connectionStates.Select(c => c.Connection).ToArray();
    private DriveCliqConnection[] GetConnectionsToUpdate() => _connectionStates.Where(c => c.ShouldUpdate).Select(c => c.Connection).ToArray();

    private sealed record ConnectionState(DriveCliqConnection Connection, bool ShouldUpdate);
}
