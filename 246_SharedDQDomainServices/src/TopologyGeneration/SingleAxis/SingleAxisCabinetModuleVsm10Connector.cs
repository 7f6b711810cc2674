/*
 * Attaches a VSM10 endpoint's X500 port to port X402 of the CIM at the first connection of the
 * line whose main port is X100. It does nothing when the endpoint is not a VSM10, when no such
 * line or connection exists, when that first device is not a CIM, or when X402 is already taken.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public sealed class SingleAxisCabinetModuleVsm10Connector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        if (endpoint.EndpointDevice != EndpointDevice.VSM10)
        {
            return;
        }

        ConnectToCimPortX402(endpoint, topologyState);
    }

    private static void ConnectToCimPortX402(DriveCliqEndpoint vsm10, TopologyState topologyState)
    {
        var line = topologyState.Lines.FirstOrDefault(l => l.MainPort.Port == Port.X100);

        if (line == null)
        {
            return;
        }

        if (line.Connections.Count < 1)
        {
            return;
        }

        // Only the first connection's motor-end device is checked for the CIM; later devices on
        // the line are never considered.
        var cimEndpoint = line.Connections[0].MotorEndDevice;

        if (cimEndpoint.EndpointDevice != EndpointDevice.CIM)
        {
            return;
        }

        if (line.IsFreePort(cimEndpoint, Port.X402))
        {
            line.AddConnection(cimEndpoint, Port.X402, vsm10, Port.X500);
        }
    }
}
