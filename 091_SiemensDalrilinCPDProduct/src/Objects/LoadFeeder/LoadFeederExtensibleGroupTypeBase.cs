/*
 * Shared behavior of load feeder group types in the project tree: an icon, execute handlers for
 * the group and its children, and the order of the group's subtree. GetProjectSubTree lists the
 * non-accessory devices first, then the subgroups, then at most one accessories device.
 * IsLoadFeederGroup tests whether a group's extensible type derives from this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public abstract class LoadFeederExtensibleGroupTypeBase : FeederGroupExtensibleGroupTypeBase
    {
        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            return ImageHelper.GetGraphic("Images/Feeder_Icon.png", typeof(LoadFeederExtensibleGroupTypeBase));
        }

        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new LoadFeederExtensibleGroupTypeExecuteHandler(group);
        }

        public override IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child)
        {
            return new LoadFeederGroupChildTreeExecuteHandler(group, child);
        }

        public override ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => group);
            ArgumentValidator.AssertNotNull(() => graph);

            var projectTreeItems = new List<IProjectTreeItem>();
            var devices = group.GetDevices().ToList();
            var groups = group.GetGroups().ToList();
            // Accessory devices are held back here so one can be appended after the subgroups.
            foreach (var device in devices.Where(d => !AccessoriesDeviceType.IsAccessoriesDeviceType(d)))
            {
                projectTreeItems.Add(new ProjectTreeDevice(device));
            }

            foreach (var subGroup in groups)
            {
                // Subgroups the graph knows as extensible groups get an extensible tree item; the
                // rest become plain group items.
                var projectTreeGroup = graph?.GetExtensibleGroup(subGroup.Id) != null ? new ProjectTreeExtensibleGroup(graph.GetExtensibleGroup(subGroup.Id)) : new ProjectTreeGroup(subGroup);
                projectTreeItems.Add(projectTreeGroup);
            }

            // Only the first accessories device is appended, so it closes the list after the
            // subgroups; any further ones stay out of the tree.
            var accessoriesGroup = devices.FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);
            if(accessoriesGroup != null)
                projectTreeItems.Add(new ProjectTreeDevice(accessoriesGroup));
            
            return new ProjectTreeInfo(projectTreeItems);
        }

        public static bool IsLoadFeederGroup(IReadOnlyGroup group)
        {
            return (group as IReadOnlyExtensibleGroup)?.Type is LoadFeederExtensibleGroupTypeBase;
        }
    }
}
