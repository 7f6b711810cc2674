/*
 * Connector strategy that attempts to attach a CIM endpoint to the control unit's X100 port
 * through SingleAxisConnectorHelper; other devices are ignored, and null arguments throw
 * ArgumentNullException.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public sealed class SingleAxisCabinetModuleCimConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        if (endpoint.EndpointDevice != EndpointDevice.CIM)
        {
            return;
        }

        SingleAxisConnectorHelper.TryToConnectToCuPort(endpoint, Port.X100, topologyState);
    }
}
