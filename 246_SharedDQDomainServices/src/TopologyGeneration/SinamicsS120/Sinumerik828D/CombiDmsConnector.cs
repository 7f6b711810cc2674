/*
 * Connects a combi DMS endpoint for the Sinumerik 828D variant. The base class's related-converter
 * attempt runs first, and only if it fails is the endpoint attached to a hub. The hub port is
 * fixed by the endpoint's combi slot type, so each mapped slot lands on its own hub downlink port.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;

public sealed class CombiDmsConnector : SinamicsS120.Commons.CombiDmsConnectorBase
{
    public override void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (TryConnectToRelatedConverter(endpoint, topologyState))
        {
            return;
        }

        ConnectToHub(endpoint, topologyState);
    }

    private static void ConnectToHub(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        // Only the first hub among all endpoints is considered; with no hub the method returns
        // without connecting anything.
        var target = topologyState.Endpoints.FirstOrDefault(e => e.EndpointDevice.IsHub());
        if (target is null)
        {
            return;
        }

        // The line must both have capacity for this endpoint and already contain the hub, because
        // the new connection is added within that line.
        var driveCliqLine = topologyState
            .GetLinesWithSufficientCapacity(endpoint)
            .FirstOrDefault(l => l.Endpoints.Contains(target));
        if (driveCliqLine is null)
        {
            return;
        }

        var port = GetTargetPortOfHub(endpoint, target);
        // An occupied slot port, or Port.None for an unmapped slot, leaves the endpoint
        // unconnected.
        if (driveCliqLine.IsFreePort(target, port))
        {
            driveCliqLine.AddConnection(target, port, endpoint, endpoint.GetUplinkPort(), false);
        }
    }

    private static Port GetTargetPortOfHub(DriveCliqEndpoint dms, DriveCliqEndpoint hub)
    {
        var ports = hub.GetDownlinkPorts();
        var slotType = dms.GetCombiSlotType();
        // Slot types map to hub downlink indexes in order: Spindle 0, Feed1 1, Feed2 2, Feed3 3,
        // Expansion1 4. For example, a Feed2 DMS goes to the third downlink port.
        return slotType switch
        {
            CombiSlotType.Spindle => ports[0],
            CombiSlotType.Feed1 => ports[1],
            CombiSlotType.Feed2 => ports[2],
            CombiSlotType.Feed3 => ports[3],
            CombiSlotType.Expansion1 => ports[4],
            _ => Port.None
        };
    }
}
