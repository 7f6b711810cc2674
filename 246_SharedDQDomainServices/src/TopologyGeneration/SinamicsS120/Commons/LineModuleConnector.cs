/*
 * Places an endpoint on the first line with sufficient capacity whose flags report either a line
 * module or an empty line. On that line it chains the endpoint behind the last line module's first
 * downlink port. If there is no line module or that port is taken, it uses the line's main control
 * unit port instead. When no line qualifies or no port is free, nothing is connected.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;

public sealed class LineModuleConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        var line = SelectLine(endpoint, topologyState);
        if (line == null)
        {
            return;
        }

        if (TryConnectToLineModule(line, endpoint))
        {
            return;
        }

        ConnectToControlUnit(line, endpoint);
    }

    private static DriveCliqLine SelectLine(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        return topologyState.GetLinesWithSufficientCapacity(endpoint)
            .FirstOrDefault(line => line.CheckFlags(flags => flags.HasLineModule || flags.IsEmpty));
    }

    private static bool TryConnectToLineModule(DriveCliqLine line, DriveCliqEndpoint endpoint)
    {
        // LastOrDefault takes the last line module in the line's endpoint order, so only that
        // module's port is tried.
        var lineModuleDmx = line.Endpoints.LastOrDefault(d => d.EndpointDevice.IsLineModule());
        if (lineModuleDmx == null)
        {
            return false;
        }

        var port = lineModuleDmx.GetDownlinkPorts()[0];
        if (line.IsFreePort(lineModuleDmx, port))
        {
            line.AddConnection(lineModuleDmx, port, endpoint, endpoint.GetUplinkPort());
            return true;
        }

        return false;
    }

    private static void ConnectToControlUnit(DriveCliqLine line, DriveCliqEndpoint endpoint)
    {
        // The main port is checked for being free here before connecting.
        if (line.IsFreePort(line.MainControlUnit, line.MainPort.Port))
        {
            line.AddConnection(line.MainControlUnit, line.MainPort.Port, endpoint, endpoint.GetUplinkPort());
        }
    }
}
