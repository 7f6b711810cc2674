/*
 * Connects an encoder only to its related converter, and only when a line with sufficient capacity
 * already contains that converter and the chosen port is free. In every other case the endpoint is
 * left unconnected. GetTargetPort is virtual, so derived connectors can choose another port.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;

public class MotorEncoderConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        ConnectToRelatedConverter(endpoint, topologyState);
    }

    private void ConnectToRelatedConverter(DriveCliqEndpoint encoder, TopologyState topologyState)
    {
        var target = topologyState.Endpoints.GetRelatedConverter(encoder);
        if (target == null)
        {
            return;
        }

        var line = topologyState.GetLinesWithSufficientCapacity(encoder)
            .FirstOrDefault(l => l.Endpoints.Contains(target));
        if (line == null)
        {
            return;
        }

        var port = this.GetTargetPort(target, encoder);
        if (line.IsFreePort(target, port))
        {
            line.AddConnection(target, port, encoder, encoder.GetUplinkPort());
        }
    }

    /// <summary>
    /// Example: an encoder whose GroupId equals the Id of the converter's axes master gets
    /// ports[1]; any other encoder gets ports[2]. If both ids are null, ports[1] is chosen.
    /// </summary>
    protected virtual Port GetTargetPort(DriveCliqEndpoint converter, DriveCliqEndpoint encoder)
    {
        var ports = converter.GetDownlinkPorts();

        return encoder?.GroupingInfo?.GroupId == converter.GetAxes()?.Master?.Id
            ? ports[1]
            : ports[2];
    }
}
