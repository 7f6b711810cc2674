/*
 * Removes 24 V terminal adapter configuration that belonged to a removed or replaced module. For a
 * removed booksize line module, each line module terminal adapter connection is cleared on its
 * own. For a removed combi line module, the whole DC link is cleared, and other constructions are
 * left alone. A removed motor module clears its axis's single DC link 24 V terminal adapter
 * connection, if one exists. Setting a parallel line module clears every configuration on the DC
 * link.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

/// <summary>
/// Handler is responsible for removing the port configuration if the related module is removed.
/// </summary>
[SuppressMessage("Major Bug", "S3240", Justification = "Handler caused by usecase! No methods depending on this class!")]
public sealed class RemoveTerminalAdapter : IGraphChangeHandler<LineModuleBaseTypeRemoved>,
    IGraphChangeHandler<MotorModuleBaseTypeRemoved>, IGraphChangeHandler<ParallelLineModuleSet>
{
    public void Handle(LineModuleBaseTypeRemoved graphChange)
    {
        if (graphChange.TypeOfConstruction.IsBooksize())
        {
            // The connections are collected into an array before any of them has its configuration
            // removed.
            var connections = graphChange.DcLink.GetConnectionsOfLineModuleTerminalAdapters().ToArray();
            foreach (ILogicalConnection logicalConnection in connections)
            {
                logicalConnection.RemoveTerminalAdapterConfiguration(graphChange.Graph);
            }
        }
        else if (graphChange.TypeOfConstruction.IsCombi())
        {
            var dcLinkDevice = graphChange.Graph.GetWriter(graphChange.DcLink);
            dcLinkDevice.RemoveAllTerminalAdapterConfigurations();
        }
    }

    public void Handle(MotorModuleBaseTypeRemoved graphChange)
    {
        var axis = graphChange.Graph.GetExtensibleGroup(graphChange.AxisId);
        // SingleOrDefault throws if the axis holds more than one such connection, and gives null
        // when it has none.
        var msTerminalAdaptersConnection = axis.GetLogicalConnections(LogicalConnectionGuids.DcLink24VTerminalAdapters)
            .SingleOrDefault();
        if (msTerminalAdaptersConnection is not null)
        {
            msTerminalAdaptersConnection.RemoveTerminalAdapterConfiguration(graphChange.Graph);
        }
    }

    public void Handle(ParallelLineModuleSet graphChange)
    {
        //we will completely remove the port configuration
        graphChange.DcLink.RemoveAllTerminalAdapterConfigurations();
    }
}
