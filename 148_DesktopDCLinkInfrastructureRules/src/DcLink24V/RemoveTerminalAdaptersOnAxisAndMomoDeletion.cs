using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

/// <summary>
/// Problem: When either an axis or a momo is deleted, they can not deliver their 24V to the DcLink anymore. This can be that only axes, only momos or that both are getting deleted.
/// Therefore all terminal adapters which are required by them have to get removed.
/// </summary>
public sealed class RemoveTerminalAdaptersOnAxisAndMomoDeletion : IGraphManipulationRule
{
    public string Name => nameof(RemoveTerminalAdaptersOnAxisAndMomoDeletion);

    /// <summary>
    /// When axes OR motor modules are deleted.
    /// </summary>
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        // Skipped while a line module is changed or the DC link group is removed, so the line
        // module rules handle those cases alone.
        return changeSet.IsExtensibleGroupRemoved<DcLinkGroupType>() is false
            && changeSet.IsDeviceChanged(Guids4Plugin.LineModuleDeviceTypeId) is false
            && (
                (changeSet.IsExtensibleGroupRemoved<AxisGroupType>() && changeSet.IsLogicalConnectionRemoved(Shared.Common.Infrastructure.Commons.LogicalConnectionGuids.DcLink24VTerminalAdapters))
                || changeSet.IsDeviceRemoved(Guids4Plugin.MotorModuleDeviceTypeId)
            );
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        // ToArray collects every connection before any adapter is removed, so the sources are not
        // enumerated while the graph changes.
        foreach (ILogicalConnection logicalConnectionToRemove in GetLogicalConnectionsFromDeletedMomo(changeSet, graph)
            .Concat(GetLogicalConnectionsFromDeletedAxis(changeSet))
            .ToArray())
        {
            logicalConnectionToRemove.RemoveTerminalAdapterConfiguration(graph);
        }
    }

    private static IEnumerable<ILogicalConnection> GetLogicalConnectionsFromDeletedMomo(GraphChangeSet changeSet, IGraph graph)
    {
        HashSet<string> removedGroups = [];

        foreach (string g in changeSet.RemovedGroups.Select(x => x.Group.Id))
        {
            removedGroups.Add(g);
        }

        // Only motor modules whose group still exists count; a removed group already took its
        // connections along.
        return changeSet.RemovedDevices
             .Where(x => x.Device.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString())
             .Where(x => x.Group is not null)
             //make sure that DC link group was not deleted
             .Where(x => removedGroups.Contains(x.Group.Id) is false)
             .Select(x => graph.GetExtensibleGroup(x.Group.Id))
             .SelectMany(x => x.GetLogicalConnections(Shared.Common.Infrastructure.Commons.LogicalConnectionGuids.DcLink24VTerminalAdapters));
    }

    private static IEnumerable<ILogicalConnection> GetLogicalConnectionsFromDeletedAxis(GraphChangeSet changeSet)
    {
        // Axis connections come from the change set because they are already gone from the graph.
        return changeSet.RemovedLogicalConnections
            .Where(x => x.ConnectionTypeId == Shared.Common.Infrastructure.Commons.LogicalConnectionGuids.DcLink24VTerminalAdapters);
    }
}
