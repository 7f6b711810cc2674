/*
 * Wires a hub onto one line by trying, in order, the first downlink port of the line's last TM54F,
 * then that of its last motor module, then the main control unit's main port. Each try adds at
 * most one connection to the hub's uplink port and the first success ends the search; if no line
 * qualifies or every tried port is taken, the hub stays unconnected without an error.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;

public sealed class CombiHubConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        var line = SelectLine(endpoint, topologyState);
        if (line is null)
        {
            return;
        }

        if (TryConnectToTm54F(line, endpoint))
        {
            return;
        }

        if (TryConnectToLastMotorModule(line, endpoint))
        {
            return;
        }

        ConnectToControlUnit(line, endpoint);
    }

    private static bool TryConnectToTm54F(DriveCliqLine line, DriveCliqEndpoint hub)
    {
        var tm54f = line.Endpoints.LastOrDefault(e =>
            e.EndpointDevice == EndpointDevice.TM54F
        );

        if (tm54f == null)
        {
            return false;
        }
        
        // Only the first downlink port is checked, so a TM54F whose first port is taken is passed
        // over even if it has other free ports.
        var freeTM54Port = tm54f.GetDownlinkPorts()[0];

        if (line.IsFreePort(tm54f, freeTM54Port))
        {
            line.AddConnection(tm54f, freeTM54Port, hub, hub.GetUplinkPort());
            return true;
        }
        
        return false;
    }

    private static bool TryConnectToLastMotorModule(DriveCliqLine line, DriveCliqEndpoint hub)
    {
        var lastMo = line.Endpoints.LastOrDefault(e => e.EndpointDevice.IsMotorModule());
        if (lastMo == null)
        {
            return false;
        }

        var freeMoPort = lastMo.GetDownlinkPorts()[0];

        if (line.IsFreePort(lastMo, freeMoPort))
        {
            line.AddConnection(lastMo, freeMoPort,hub, hub.GetUplinkPort());
            return true;
        }

        return false;
    }

    private static void ConnectToControlUnit(DriveCliqLine line, DriveCliqEndpoint hub)
    {
        if (line.IsFreePort(line.MainControlUnit, line.MainPort.Port))
        {
            line.AddConnection(line.MainControlUnit, line.MainPort.Port, hub, hub.GetUplinkPort());
        }
    }
    
    private static DriveCliqLine? SelectLine(DriveCliqEndpoint hub, TopologyState state)
    {
        // With an NX main control unit the last line with enough capacity is dropped, e.g. of
        // lines A, B and C only A and B are considered; of those, the last line flagged with a
        // safety terminal module, a servo axis that is not high performance, or no devices is
        // chosen.
        var plus = state.MainControlUnit.EndpointDevice == EndpointDevice.NX ? 1 : 0;
        return state.GetLinesWithSufficientCapacity(hub).SkipLast(plus).LastOrDefault(line => line
            .CheckFlags(flags => flags.HasSafetyTerminalModule || flags.HasServoNotHighAxis || flags.IsEmpty)
        );
    }
}
