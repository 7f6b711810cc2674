/*
 * Clears terminal adapter configuration after braking modules are deleted from a DC link. Then
 * asks each removed 24V terminal adapter connection in the change set to remove its configuration
 * from the graph, including connections that did not belong to a braking module.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

public sealed class OnBrakingModuleRemoved : IGraphManipulationRule
{
    public string Name => "OnBrakingModuleRemoved";
    
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null) return false;
        
        // Fires only for a pure removal. A change set that also creates a braking module, removes
        // a DC link group, or removes no terminal adapter connection is skipped.
        return !changeSet.IsExtensibleGroupRemoved<DcLinkGroupType>()
               && !changeSet.AreArticleContainersCreated("BrakingModule")
               && changeSet.AreArticleContainersRemoved("BrakingModule")
               && changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.DcLink24VTerminalAdapters);
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        var removedConnections = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLink24VTerminalAdapters);

        foreach (var removedConnection in removedConnections.ToArray())
        {
            removedConnection.RemoveTerminalAdapterConfiguration(graph);
        }
    }
}
