/*
 * Decides which tree operations are allowed on a main switch group. Cut, move-inside and paste are
 * refused. Items may be moved before or after it only when each is a standard load feeder group
 * whose parent has the same group type as this group's parent. Removal is refused when the
 * selection holds a main switch group.
 */
using Cyravex.Plugin;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitchGroupExecuteHandler : IProjectTreeExecuteHandler
    {
        private readonly IReadOnlyExtensibleGroup m_Group;

        public MainSwitchGroupExecuteHandler(IReadOnlyExtensibleGroup group = null)
        {
            m_Group = group;
        }

        public bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            // All returns true on an empty selection, so an empty move is allowed.
            return items.All(IsAllowedItem);
        }

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            return items.All(IsAllowedItem);
        }

        public bool CanMoveInside(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanPaste(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            // Gives false as soon as any selected group is a main switch group, so such a group is
            // never removed, whether alone or together with other items.
            return items.OfType<IProjectTreeGroup>().Any(p => MainSwitchConfigGroupType.IsMainSwitchGroup(p.Group))
                ? false
                : true;
        }
        private bool IsAllowedItem(IProjectTreeItem item)
        {
            if (item is IProjectTreeExtensibleGroup projectTreeGroup && projectTreeGroup.ExtensibleGroup.IsLoadFeederAnyStandardGroup() &&
                AreSameGroupType(m_Group.GetParent(), projectTreeGroup.ExtensibleGroup.GetParent()))
            {
                return true;
            }

            return false;
        }

        private static bool AreSameGroupType(IReadOnlyGroup group1, IReadOnlyGroup group2)
        {
            if (group1 is IReadOnlyExtensibleGroup bulkGroup1 && group2 is IReadOnlyExtensibleGroup bulkGroup2)
            {
                // Compares the runtime classes of the two group types; parents that are null or
                // not extensible give false.
                return bulkGroup1.Type.GetType() == bulkGroup2.Type.GetType();
            }

            return false;
        }
    }
}
