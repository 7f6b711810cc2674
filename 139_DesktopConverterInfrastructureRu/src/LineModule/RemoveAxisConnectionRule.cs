/*
 * Reacts to graph changes that remove DC link to axis connections by undoing the matching motor
 * module assignment. When reports whether the change set holds any such removed connection. Then
 * walks each of them and finds the first device in the source's group, along with its combi axis
 * assignment connection to the same target. It restores the original motor module and then
 * disconnects that assignment.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.Common;

using Cyravex.Plugin;

using Shared.Common.Infrastructure.Commons;

namespace Desktop.Converter.Infrastructure.Rules.LineModule;

public class RemoveAxisConnectionRule : IGraphManipulationRule
{
    public RemoveAxisConnectionRule(INameService nameService)
    {
        _nameService = nameService;
    }

    public string Name => nameof(RemoveAxisConnectionRule);

    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        return changeSet.RemovedLogicalConnections.Any(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection);
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        foreach (var connection in changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection))
        {
            var group = graph.GetGroup(connection.Source.Id);
            // Sources with no group, or groups with no devices, are skipped.
            var device = group?.GetDevices().FirstOrDefault();
            if (device == null)
            {
                continue;
            }

            var motorModuleConnection = device.GetLogicalConnections(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
                .FirstOrDefault(x => x.Target.Id == connection.Target.Id);

            if (motorModuleConnection != null)
            {
                // The helper receives the connection while it is still connected; disconnecting
                // follows.
                CommonMotorModuleRuleHelper.RestoreOriginalMotorModule(graph, motorModuleConnection, _nameService);
                motorModuleConnection.Disconnect();
            }
        }
    }

    private readonly INameService _nameService;
}
