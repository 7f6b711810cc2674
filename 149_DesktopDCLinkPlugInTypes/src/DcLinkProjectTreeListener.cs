/*
 * Reacts to project-tree edits involving DC link groups. Moves run a version check on the moved
 * items. A paste into a DC link group removes same-type devices that the pasted device replaces. A
 * paste anywhere else searches the pasted groups and their nested groups for DC link groups and
 * cleans up those that have no DC link axis connection. Copy and cut keep no state, and removal
 * does nothing.
 */
using Desktop.Common.Infrastructure.Commons.SizerVersionHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DCLink.PlugIn.Types
{
    public class DcLinkProjectTreeListener : IProjectTreeListener
    {
        /// <summary>
        /// Returns null because no per-item state is needed when the items are later pasted.
        /// </summary>
        public object OnCopy(IEnumerable<IProjectTreeItem> items)
        {
            return null;
        }

        public object OnCut(IEnumerable<IProjectTreeItem> items)
        {
            return null;
        }

        public void OnMoved(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup source, IProjectTreeGroup target)
        {
            // Null or empty selections are ignored so that the version check never sees an empty
            // set.
            if (items == null || !items.Any())
            {
                return;
            }

            SizerVersionHelper.ThrowExceptionIfVersionNotFits(items);
        }

        public void OnPasted(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup target, IEnumerable<object> states)
        {
            if (items == null || !items.Any())
            {
                return;
            }

            // A null target makes the left side null, so the paste takes the cleanup path.
            if (target?.Group.GetProperty("GroupTypeId") != Guids4Plugin.DcLinkGroupTypeId.ToString())
            {
                CleanUpDcLinkGroups(graph, items);
                return;
            }

            // Only the first pasted item is checked. Further pasted devices do not trigger
            // replacement.
            if (items.First() is ProjectTreeDevice device)
            {
                string pastedDeviceTypeId = device.Device.DeviceType.DeviceTypeId;
                RemoveReplacedDevices(graph, target, pastedDeviceTypeId, device);
            }
        }

        private static void RemoveReplacedDevices(IGraph graph, IProjectTreeGroup target, string pastedDeviceTypeId, IProjectTreeDevice pastedDevice)
        {
            // Example: the target holds A and B of type X, and B is pasted, so only A is removed.
            // ToList fixes the set before graph.Remove changes the group's devices.
            IEnumerable<IReadOnlyDevice> replacableDevices = target.Group.GetDevices()
                .Where(device => device.DeviceType.DeviceTypeId.Equals(pastedDeviceTypeId) &&
                                 !device.Id.Equals(pastedDevice.Device.Id)).ToList();

            foreach (IReadOnlyDevice device in replacableDevices)
            {
                graph.Remove(device);
            }
        }

        private void CleanUpDcLinkGroups(IGraph graph, IEnumerable<IProjectTreeItem> items)
        {
            var dcLinkGroups = new List<IReadOnlyExtensibleGroup>();
            GetDcLinkGroups(items.Where(x => x is ProjectTreeGroup).Cast<ProjectTreeGroup>().Select(x => x.Group), dcLinkGroups);

            foreach (var dcLinkGroup in dcLinkGroups)
            {
                // Groups that are still linked to an axis are kept unchanged.
                if (dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Any()) continue;

                var writer = graph.GetWriter(dcLinkGroup);
                DCLinkGraphHelper.CleanUp(graph, writer);
            }
        }

        /// <summary>
        /// Collects DC link groups level by level. It first checks the given groups, then recurses
        /// once over all of their child groups together, stopping when a level has no children.
        /// </summary>
        private static void GetDcLinkGroups(IEnumerable<IReadOnlyGroup> items, List<IReadOnlyExtensibleGroup> dclinkGroups)
        {
            IEnumerable<IReadOnlyExtensibleGroup> extensibleGroups = items.Where(x => x is IReadOnlyExtensibleGroup).Cast<IReadOnlyExtensibleGroup>();

            dclinkGroups.AddRange(extensibleGroups.Where(x => x.Type is DcLinkGroupType));

            var innerGroups = new List<IReadOnlyGroup>();
            foreach (var itemGroup in items)
            {
                innerGroups.AddRange(itemGroup.GetGroups());
            }

            if (innerGroups.Any())
            {
                GetDcLinkGroups(innerGroups, dclinkGroups);
            }
        }

        public void OnRemoved(IEnumerable<IProjectTreeItem> items)
        {
        }
    }
}
