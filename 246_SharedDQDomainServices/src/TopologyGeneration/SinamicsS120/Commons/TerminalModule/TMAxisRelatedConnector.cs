/*
 * Connects a terminal module to a downlink port of its related converter. This requires that the
 * converter already sits on a line with sufficient capacity and that the chosen port is free;
 * otherwise nothing is connected.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.TerminalModule;

public sealed class TMAxisRelatedConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        ArgumentNullException.ThrowIfNull(topologyState);

        ConnectToRelatedMoMoOrFreqConv(endpoint, topologyState);
    }

    private static void ConnectToRelatedMoMoOrFreqConv(DriveCliqEndpoint terminalModule, TopologyState topologyState)
    {
        var target = topologyState.Endpoints.GetRelatedConverter(terminalModule);
        if (target == null)
        {
            return;
        }

        var line = topologyState.GetLinesWithSufficientCapacity(terminalModule)
            .FirstOrDefault(l => l.Endpoints.Contains(target));
        if (line == null)
        {
            return;
        }

        var port = GetTargetPort(target, terminalModule);
        if (line.IsFreePort(target, port))
        {
            line.AddConnection(target, port, terminalModule, terminalModule.GetUplinkPort());
        }
    }

    /// <summary>
    /// Returns ports[1] when the terminal module's GroupId equals the Id of the converter's axes
    /// master, and ports[2] otherwise. Unlike the encoder version, GetAxes() is dereferenced
    /// directly, so it must return a non-null value here.
    /// </summary>
    private static Port GetTargetPort(DriveCliqEndpoint relatedMM, DriveCliqEndpoint terminalModule)
    {
        var ports = relatedMM.GetDownlinkPorts();

        return terminalModule.GroupingInfo?.GroupId == relatedMM.GetAxes().Master?.Id
            ? ports[1]
            : ports[2];
    }
}
