/*
 * Static queries that rules use to find which DC links and axes a change set touches, and which
 * objects a DC link group is connected to. Change-set methods return source ids of created and
 * removed logical connections of one type, or ids of created and removed groups. Group methods
 * return target ids of a group's connections of one type. Each method throws ArgumentNullException
 * at once on a null argument and returns a deferred LINQ sequence that is evaluated when
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.DCLink.Infrastructure.Rules.Helpers;

public static class DcLinkRulesHelper
{
    public static IEnumerable<string> GetContPowerSelectionChanges(GraphChangeSet changeSet)
    {
        if (changeSet is null) throw new ArgumentNullException(nameof(changeSet));

        var removed = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkContPowerSelection);
        var created = changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkContPowerSelection);

        // Gives source ids, removed first and then created, with no deduplication. A source whose
        // selection was swapped (one connection removed, one created) appears twice.
        return removed.Concat(created).Select(x => x.Source.Id);
    }

    public static IEnumerable<string> GetMaxPowerSelectionChanges(GraphChangeSet changeSet)
    {
        if (changeSet is null) throw new ArgumentNullException(nameof(changeSet));

        var removed = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkMaxPowerSelection);
        var created = changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkMaxPowerSelection);

        return removed.Concat(created).Select(x => x.Source.Id);
    }

    public static IEnumerable<string> GetContAndMaxPowerSelectionChanges(GraphChangeSet changeSet)
    {
        if (changeSet is null) throw new ArgumentNullException(nameof(changeSet));

        // Union drops duplicates across both lists and within each. A source that changed both
        // selections, or one selection twice, is returned once.
        return GetContPowerSelectionChanges(changeSet).Union(GetMaxPowerSelectionChanges(changeSet));
    }

    public static IEnumerable<string> GetContPowerSelection(IReadOnlyExtensibleGroup dcLinkGroup)
    {
        if (dcLinkGroup is null) throw new ArgumentNullException(nameof(dcLinkGroup));

        // Returns target ids of the group's own DcLinkContPowerSelection connections, whereas the
        // change-set methods above return source ids.
        return dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkContPowerSelection).Select(x => x.Target.Id);
    }

    public static IEnumerable<string> GetMaxPowerSelection(IReadOnlyExtensibleGroup dcLinkGroup)
    {
        if (dcLinkGroup is null) throw new ArgumentNullException(nameof(dcLinkGroup));

        return dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkMaxPowerSelection).Select(x => x.Target.Id);
    }

    public static IEnumerable<string> GetModifiedDcLinkIds(GraphChangeSet changeSet)
    {
        if (changeSet is null) throw new ArgumentNullException(nameof(changeSet));

        var createdConnections = changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection);
        var removedConnections = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection);

        // Gives source ids of DcLinkAxisConnection changes, created first and then removed, with
        // duplicates kept. A source that gained one connection and lost another appears twice.
        return createdConnections.Select(x => x.Source.Id).Concat(removedConnections.Select(x => x.Source.Id));
    }

    public static IEnumerable<string> GetCreatedDcLinkIds(GraphChangeSet changeSet)
    {
        if (changeSet is null) throw new ArgumentNullException(nameof(changeSet));

        return
            changeSet.CreatedGroups.Where(g => g is IReadOnlyExtensibleGroup { Type: DcLinkGroupType }).Select(x => x.Id);
    }

    public static IEnumerable<string> GetRemovedAxisIds(GraphChangeSet changeSet)
    {
        if (changeSet is null) throw new ArgumentNullException(nameof(changeSet));

        return
            changeSet.RemovedGroups.Where(g => g.Group is IReadOnlyExtensibleGroup {Type: AxisGroupType}).Select(x => x.Group.Id);
    }

    public static IEnumerable<string> GetCreatedAndRemovedAxisIds(GraphChangeSet changeSet)
    {
        if (changeSet is null) throw new ArgumentNullException(nameof(changeSet));

        var created =
            changeSet.CreatedGroups.Where(g => g is IReadOnlyExtensibleGroup {Type: AxisGroupType}).Select(x => x.Id);

        var removed = GetRemovedAxisIds(changeSet);
        
        // Created ids come first, and an id present in both lists is not merged.
        return created.Concat(removed);
    }

    public static IEnumerable<string> GetConnectedAxIds(IReadOnlyExtensibleGroup dcLinkGroup)
    {
        if (dcLinkGroup is null) throw new ArgumentNullException(nameof(dcLinkGroup));

        return dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Select(x => x.Target.Id);
    }

    public static IEnumerable<IReadOnlyExtensibleGroup> GetDcLinks(IReadOnlyGraph graph)
    {
        if (graph is null) throw new ArgumentNullException(nameof(graph));

        // A group matches when its Type is a DcLinkGroupType instance, the same test
        // GetCreatedDcLinkIds applies to created groups.
        return graph.GetExtensibleGroups().Where(x => x.Type is DcLinkGroupType);
    }
}
