/*
 * Graph rule that, after a line module is deleted from a DC link that still exists, removes the
 * Vsm24V and Aim24V article containers from that DC link's 24V device. When checks the change set,
 * and Then uses the same change set to find the device and removes the containers through a graph
 * writer.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System.Linq;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

/// <summary>
/// Problem: When a line module gets deleted, then the isn't anymore any line module which provides us with the 24V.
/// </summary>
public sealed class RemoveArticleContainersWhenLineModuleIsDeleted : IGraphManipulationRule
{
    public string Name => nameof(RemoveArticleContainersWhenLineModuleIsDeleted);

    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        // Deleting the whole DC link group does not trigger the rule; only a removed line module
        // in a group that is kept does.
        return changeSet.IsExtensibleGroupRemoved<DcLinkGroupType>() is false
            && changeSet.IsDeviceRemoved(Guids4Plugin.LineModuleDeviceTypeId);
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        // Only the first removed line module is handled, and if none is found Then does nothing.
        DeviceRemoval? lineModule = changeSet.RemovedDevices.FirstOrDefault(x => x.Device.IsLineModule());

        if (lineModule is null)
        {
            return;
        }

        // Single throws unless the line module's group holds exactly one DC link 24V device.
        IReadOnlyDevice device = lineModule.Group.GetDevices().Single(x => x.IsDcLink24V());

        IReadOnlyArticleContainer? vsm24V = device.GetContainers().SingleOrDefault(x => x.ContainerType == "Vsm24V");
        IReadOnlyArticleContainer? aim24V = device.GetContainers().SingleOrDefault(x => x.ContainerType == "Aim24V");

        // The containers are removed through the writer for the device, and each type is removed
        // only if it is present.
        IDevice deviceWriter = graph.GetWriter(device);

        if (vsm24V is not null)
        {
            deviceWriter.Remove(vsm24V);
        }

        if (aim24V is not null)
        {
            deviceWriter.Remove(aim24V);
        }
    }
}
