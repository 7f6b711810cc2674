/*
 * Places a terminal module at the end of the first line, but only when the endpoints form a
 * cabinet-module topology; any other endpoint or topology returns unchanged, and null arguments
 * throw ArgumentNullException.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public class SingleAxisCabinetModuleTmConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        if (!SingleAxisConnectorHelper.IsCabinetModuleTopology(topologyState.Endpoints))
        {
            return;
        }

        if (!endpoint.IsTerminalModule())
        {
            return;
        }

        // The helper's outcome is not checked here.
        SingleAxisConnectorHelper.TryToConnectToEndOfFirstLine(endpoint, topologyState);
    }
}
