/*
 * Decides which project-tree edits a load group accepts for selected items. Cut, paste and
 * dropping inside are refused and removal is always allowed. Moving before or after is allowed
 * only when every item passes CanItemBeMovedBeforeOrAfter, which checks the item against the
 * stored group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup
{
    public class LoadgroupGroupExecuteHandler : IProjectTreeExecuteHandler
    {
        private readonly IReadOnlyExtensibleGroup m_Group;

        public LoadgroupGroupExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            m_Group = group;
        }

        public bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            // All returns true for an empty sequence, so moving nothing is allowed, and it stops
            // at the first item that fails.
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
            return true;
        }


        private bool CanItemBeMovedBeforeOrAfter(IProjectTreeItem item)
        {
            //mouse event only allows move before or after if the item is in the same parent as the current LoadGroup
            if (item is IProjectTreeExtensibleGroup currentProjectExtensibleGroup)
            {
                if (GroupExtensions.IsThisGroupType(CpdGroupTypes.LoadGroup, currentProjectExtensibleGroup.Group))
                {
                    // Another load group may sit beside this one only when both have the same
                    // parent Id; when both parents are null, both sides are null and the move is
                    // allowed.
                    return m_Group.GetParent()?.Id == currentProjectExtensibleGroup.Group.GetParent()?.Id;
                }

                // A load feeder of any standard is accepted whatever its parent, and any other
                // item falls through to false.
                if (AllStandards.IsLoadFeederAnyStandardGroup(currentProjectExtensibleGroup.Group))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
