/*
 * Connects an endpoint to the main control unit port of the last empty line with sufficient
 * capacity. It skips the main control unit itself, and with no such line it does nothing.
 */
using System;
using System.Linq;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;

public sealed class NxConnector : IConnectorStrategy
{
    public void Connect(Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint endpoint, DQ.DomainModel.TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        // Returns without changes for the main control unit, which would otherwise be connected to
        // a line's own main port.
        if (endpoint.Equals(topologyState.MainControlUnit))
        {
            return;
        }

        // Picks the last empty line, whereas DmsConnector picks the first. No IsFreePort check is
        // made.
        var line = topologyState.GetLinesWithSufficientCapacity(endpoint).LastOrDefault(l => l.IsEmpty);
        line?.AddConnection(line.MainControlUnit, line.MainPort.Port, endpoint, endpoint.GetUplinkPort());
    }
}
