/*
 * Connects the endpoint to its related converter through that converter's second downlink port.
 * This happens only if a line with sufficient capacity contains the converter and that port is
 * free; otherwise nothing is connected.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;

public sealed class VsmConnector : IConnectorStrategy
{
    public void Connect(Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint endpoint, DQ.DomainModel.TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        ConnectToRelatedLineModule(endpoint, topologyState);
    }

    private static void ConnectToRelatedLineModule(DriveCliqEndpoint vsm, TopologyState topologyState)
    {
        var target = topologyState.Endpoints.GetRelatedConverter(vsm);
        if (target == null)
        {
            return;
        }

        var line = topologyState.GetLinesWithSufficientCapacity(vsm)
            .FirstOrDefault(l => l.Endpoints.Contains(target));
        if (line == null)
        {
            return;
        }

        // Always the second downlink port, whatever the endpoint's grouping, so the converter
        // needs at least two downlink ports.
        var port = target.GetDownlinkPorts()[1];
        if (line.IsFreePort(target, port))
        {
            line.AddConnection(target, port, vsm, vsm.GetUplinkPort());
        }
    }
}
