using Cyravex.Plugin;
using Shared.Base.GuidPool;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules;

/// <summary>
/// The group that contains a CSM device should be automatically deleted when the CSM device is deleted
/// </summary>
internal class CsmGroupDeletionRule : IGraphManipulationRule
{
    public string Name
    {
        get
        {
            return "CsmGroupDeletionRule";
        }
    }

    /// <param name="changeSet">graph change set</param>
    /// <returns>True: device is removed</returns>
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        return changeSet.IsDeviceRemoved(Guids4Plugin.CsmDeviceTypeId);
    }
    
    /// <param name="graph">graph</param>
    /// <param name="changeSet">graph change set</param>
    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return;
        }

        // A null change set returns quietly before this check, while a null graph with a real
        // change set throws.
        ArgumentNullException.ThrowIfNull(graph);

        // Each removed CSM device is checked against the group it was removed from, so several
        // removals in one change set from the same group are all handled.
        foreach (var group in changeSet.RemovedDevices.Where(x => x.Device.IsCsm()).Select(d => d.Group))
        {
            // A group is removed only once it has no devices left, so a group that still holds
            // other devices stays in the graph.
            if (group != null && !group.GetDevices().Any())
            {
                graph.Remove(group);
            }
        }
    }
}
