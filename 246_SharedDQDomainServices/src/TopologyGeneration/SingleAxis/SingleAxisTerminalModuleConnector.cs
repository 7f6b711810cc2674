/*
 * Connects a terminal module in a single-axis topology with a single attempt on a free CU port and
 * ignores other device types. If that attempt fails, the endpoint stays unconnected, because the
 * helper's result is discarded.
 */
using System;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public class SingleAxisTerminalModuleConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (!endpoint.IsTerminalModule())
        {
            return;
        }

        // Try to connect to first free port of CU
        SingleAxisConnectorHelper.TryToConnectToFirstFreePortOfCu(endpoint, topologyState);
    }
}
