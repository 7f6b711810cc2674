/*
 * Connects a DMS endpoint in a single-axis topology and ignores any other device type. It first
 * tries a free CU port. Only when the CU has exactly one port does it fall back to chaining behind
 * the last device of the first line. With several CU ports, a failed first attempt leaves the
 * endpoint unconnected.
 */
using System;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public class SingleAxisDmsConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (!endpoint.IsDms())
        {
            return;
        }

        // Try to connect to first free port of CU
        if (SingleAxisConnectorHelper.TryToConnectToFirstFreePortOfCu(endpoint, topologyState))
        {
            return;
        }

        var cu = topologyState.MainControlUnit;
        var ports = cu.Ports;
        if (ports.Length == 1)
        {
            // Try to connect to end of first line
            SingleAxisConnectorHelper.TryToConnectToEndOfFirstLine(endpoint, topologyState);
            return;
        }
    }
}
