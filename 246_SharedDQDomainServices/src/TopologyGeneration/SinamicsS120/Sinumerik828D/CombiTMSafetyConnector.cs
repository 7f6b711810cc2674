/*
 * Wires a safety terminal module onto one line: it first tries the free first downlink port of the
 * line's last motor module and otherwise the main control unit's main port. Lines are picked as
 * for the combi hub, except that holding a safety terminal module does not make a line eligible;
 * if no line qualifies or both ports are taken, nothing is connected.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;

public sealed class CombiTMSafetyConnector : IConnectorStrategy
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

        if (TryConnectToLastMotorModule(line, endpoint))
        {
            return;
        }

        ConnectToControlUnit(line, endpoint);
    }

    private static bool TryConnectToLastMotorModule(DriveCliqLine line, DriveCliqEndpoint tm54f)
    {
        var lastMo = line.Endpoints.LastOrDefault(e => e.EndpointDevice.IsMotorModule());
        if (lastMo == null)
        {
            return false;
        }

        // Only the first downlink port of the last motor module is tried; if it is taken the
        // module goes to the control unit instead.
        var freeMoPort = lastMo.GetDownlinkPorts()[0];

        if (line.IsFreePort(lastMo, freeMoPort))
        {
            line.AddConnection(lastMo, freeMoPort,tm54f, tm54f.GetUplinkPort());
            return true;
        }

        return false;
    }

    private static void ConnectToControlUnit(DriveCliqLine line, DriveCliqEndpoint tm54f)
    {
        // This connects to the main port only if it is free.
        if (line.IsFreePort(line.MainControlUnit, line.MainPort.Port))
        {
            line.AddConnection(line.MainControlUnit, line.MainPort.Port, tm54f, tm54f.GetUplinkPort());
        }
    }
    
    private static DriveCliqLine? SelectLine(DriveCliqEndpoint tm54f, TopologyState state)
    {
        // When the main control unit is NX, the last line with enough capacity is left out of the
        // choice.
        var plus = state.MainControlUnit.EndpointDevice == EndpointDevice.NX ? 1 : 0;
        return state.GetLinesWithSufficientCapacity(tm54f).SkipLast(plus).LastOrDefault(line => line
            .CheckFlags(flags => flags.HasServoNotHighAxis || flags.IsEmpty)
        );
    }
}
