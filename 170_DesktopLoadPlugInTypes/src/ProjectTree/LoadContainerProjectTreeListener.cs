/*
 * Listens to project-tree events for load containers. Copy and cut keep no state, and moves and
 * removals are ignored. After a paste into a load container group, duplicate load devices are
 * cleared from that group.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.SizerVersionControl;
using Cyravex.Plugin;

namespace Desktop.Load.PlugIn.Types.ProjectTree;

public class LoadContainerProjectTreeListener : IProjectTreeListener
{
    /// <summary>
    /// Returns null, so OnPasted gets no saved state from a copy.
    /// </summary>
    public object OnCopy(IEnumerable<IProjectTreeItem> items)
    {
        return null;
    }

    public object OnCut(IEnumerable<IProjectTreeItem> items)
    {
        return null;
    }

    public void OnMoved(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup source,
        IProjectTreeGroup target)
    {
    }

    public void OnRemoved(IEnumerable<IProjectTreeItem> items)
    {
    }

    /// <summary>
    /// Leaves at once for a null or empty item list or a target group of another type. Otherwise
    /// only the first pasted item is used, and only when it is a device.
    /// </summary>
    public void OnPasted(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup target,
        IEnumerable<object> states)
    {
        if (items == null)
        {
            return;
        }

        if (!items.Any())
        {
            return;
        }

        IProjectTreeGroup loadContainerGroup = target;
        // Reads the group type from the target's properties, so target must not be null here.
        string groupTypeId = loadContainerGroup.Group.GetProperty("GroupTypeId");
        if (groupTypeId != Guids4Plugin.LoadContainerGroupTypeId.ToString())
        {
            return;
        }

        if (items.First() is IProjectTreeDevice device)
        {
            LoadProjectTreeHelpers.FixLoadContainerDevices(graph, device.Device, target.Group);
        }
    }
}
