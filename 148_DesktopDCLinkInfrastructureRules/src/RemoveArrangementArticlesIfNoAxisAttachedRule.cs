/*
 * Removes arrangement articles from DC link groups that have no axis attached, once a DC link
 * group is created or changed. Then walks the created and changed DC links, takes a writable
 * handle for each, and strips the articles from every one that lacks a DC link axis connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules;

public class RemoveArrangementArticlesIfNoAxisAttachedRule : IGraphManipulationRule
{
    /// <inheritdoc cref="IRuleBase.Name" />
    public string Name => nameof(RemoveArrangementArticlesIfNoAxisAttachedRule);

    /// <inheritdoc cref="IGraphManipulationRule.When(Cyravex.Plugin.GraphChangeSet)" />
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        return changeSet.IsExtensibleGroupChanged<DcLinkGroupType>() || changeSet.IsExtensibleGroupCreated<DcLinkGroupType>();
    }

    /// <inheritdoc cref="IGraphManipulationRule.Then(IGraph, Cyravex.Plugin.GraphChangeSet)" />
    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        foreach (IExtensibleGroup? dcLink in this.GetAffectedDCLinks(graph, changeSet))
        {
            if (!dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Any())
            {
                DcLinkArrangementAdapter.RemoveArrangementArticles(dcLink);
            }
        }
    }

    private IEnumerable<IExtensibleGroup> GetAffectedDCLinks(IGraph graph, GraphChangeSet changeSet)
    {
        var createdDCLinks = changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>().Where(eg => eg.Type is DcLinkGroupType);
        var changedDCLinks = changeSet.GroupChanges.Select(gc => gc.Group).OfType<IReadOnlyExtensibleGroup>().Where(g => g.Type is DcLinkGroupType);
        // Union drops entries that compare equal, so a link listed in several group changes, or
        // both changed and created, is handled once.
        var dcLinks = changedDCLinks.Union(createdDCLinks);
        foreach (var item in dcLinks)
        {
            // Writers are produced lazily, one per link, as the loop in Then asks for each.
            yield return graph.GetWriter(item);
        }
    }
}
