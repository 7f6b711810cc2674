using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

public sealed class DeleteDcLinkWhenDcLink24VDeletedRule : IGraphManipulationRule
{
    public string Name => nameof(DeleteDcLinkWhenDcLink24VDeletedRule);

    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null) return false;
        
        // Runs only when the 24V device was removed on its own. If the DC link itself is being
        // removed, there is nothing left to cascade.
        return !changeSet.IsExtensibleGroupRemoved<DcLinkGroupType>()
               && changeSet.IsDeviceRemoved(Guids4Plugin.DcLink24VDeviceTypeId);
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        var dcLinkDevices = changeSet.RemovedDevices.Where(dr => dr.Device.IsDcLink24V()).ToArray();

        // There has to be exactly one 24V device in each DC link if there is any
        // Since a there is a device removed, the containing DC link is selected for deletion
        foreach (var dcLink in dcLinkDevices)
        {
            // If several 24V devices are removed from the same group, that group is passed to
            // Remove once for each device.
            graph.Remove(dcLink.Group);
        }
    }
}
