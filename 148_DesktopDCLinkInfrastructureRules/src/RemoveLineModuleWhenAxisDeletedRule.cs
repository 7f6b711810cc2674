/*
 * Cleans up DC links that have lost all axis connections after an axis group is removed. When
 * fires on any removed axis group. Then asks the helper for the modified DC link ids in the change
 * set, looks each one up as a writable extensible group, and passes those still present but
 * without a DC link axis connection to the cleanup helper.
 */
using System;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.Infrastructure.Rules.Helpers;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules;

/// <summary>
/// Removes the line module from a DCLink when the axis is deleted.
/// </summary>
public class RemoveLineModuleWhenAxisDeletedRule : IGraphManipulationRule
{
    /// <inheritdoc cref="IRuleBase.Name" />
    public string Name => nameof(RemoveLineModuleWhenAxisDeletedRule);

    /// <inheritdoc cref="IGraphManipulationRule.When(Cyravex.Plugin.GraphChangeSet)" />
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        return changeSet.IsExtensibleGroupRemoved<AxisGroupType>();
    }

    /// <inheritdoc cref="IGraphManipulationRule.Then(IGraph, Cyravex.Plugin.GraphChangeSet)" />
    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return;
        }

        if (graph == null)
        {
            throw new ArgumentNullException(nameof(graph));
        }

        var modifiedDcLinkIds = DcLinkRulesHelper.GetModifiedDcLinkIds(changeSet);
        foreach (var modifiedDcLinkId in modifiedDcLinkIds)
        {
            IExtensibleGroup? dcLinkGroup = graph.GetExtensibleGroup(modifiedDcLinkId);
            // Links missing from the graph are skipped, and a link that keeps at least one axis
            // connection is left untouched.
            if (dcLinkGroup != null && !dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Any())
            {
                DCLinkGraphHelper.CleanUp(graph, dcLinkGroup);
            }
        }
    }
}
