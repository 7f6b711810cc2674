/*
 * Connects a motor encoder or DMS endpoint in a cabinet-module topology by trying targets in a
 * fixed order: TryToConnectToCabinetModuleMoMo, then the first free control-unit port, then
 * TryToConnectToCabinetModuleTm, and finally TryToConnectToCabinetModuleLm. Each attempt reports
 * success, and the first success ends the search. Other topologies and endpoints are left
 * untouched.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public class SingleAxisCabinetModuleEncoderConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        if (!SingleAxisConnectorHelper.IsCabinetModuleTopology(topologyState.Endpoints))
        {
            return;
        }

        if (!endpoint.IsMotorEncoder() && !endpoint.IsDms())
        {
            return;
        }

        if (SingleAxisConnectorHelper.TryToConnectToCabinetModuleMoMo(endpoint, topologyState))
        {
            return;
        }
        if (SingleAxisConnectorHelper.TryToConnectToFirstFreePortOfCu(endpoint, topologyState))
        {
            return;
        }
        if (SingleAxisConnectorHelper.TryToConnectToCabinetModuleTm(endpoint, topologyState))
        {
            return;
        }

        // The last fallback's result is ignored, so the endpoint may stay unconnected.
        SingleAxisConnectorHelper.TryToConnectToCabinetModuleLm(endpoint, topologyState);
    }
}
