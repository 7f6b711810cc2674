/*
 * Decides which tree operations a load feeder group allows on a selection. Cut and remove need
 * every item to be an extensible group of this group's type. Moves before or after also accept
 * load groups that share this group's parent, while moving inside and pasting are refused. An
 * empty selection passes the All checks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public class LoadFeederExtensibleGroupTypeExecuteHandler : IProjectTreeExecuteHandler
    {
        private readonly IReadOnlyExtensibleGroup m_Group;

        public LoadFeederExtensibleGroupTypeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            m_Group = group;
        }

        public bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return items.All(IsGroupOfSameType);
        }

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            return items.All(CanItemBeMovedBeforeOrAfter);
        }

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            return items.All(CanItemBeMovedBeforeOrAfter);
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
            return items.All(IsGroupOfSameType);
        }

        private bool IsGroupOfSameType(IProjectTreeItem item)
        {
            if (item is IProjectTreeExtensibleGroup feederTreeGroup)
            {
                // Comparing types lets any group of the same kind qualify, not only this one.
                return feederTreeGroup.ExtensibleGroup?.Type == m_Group.Type;
            }

            return false;
        }

        private bool CanItemBeMovedBeforeOrAfter(IProjectTreeItem item)
        {
            if (item is IProjectTreeExtensibleGroup treeGroup)
            {
                if (IsGroupOfSameType(treeGroup))
                {
                    return true;
                }
                else if (CpdGroupTypes.LoadGroup.IsThisGroupType(treeGroup.Group))
                {
                    // A load group may sit beside this feeder only under the same parent; when
                    // both parents are missing, both ids are null and compare equal.
                    return m_Group.GetParent()?.Id == treeGroup.Group.GetParent()?.Id;
                }
            }

            return false;
        }
    }
}
