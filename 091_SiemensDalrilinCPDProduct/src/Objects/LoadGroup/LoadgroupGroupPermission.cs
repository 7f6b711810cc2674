/*
 * Keeps a load group inside its current parent in the project tree. Moving before, after or inside
 * is permitted only when the new parent's Id matches the group's current parent Id, and pasting is
 * always refused.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup
{
    public class LoadgroupGroupPermission : IExtensibleGroupPermission, IIdentifiablePermission
    {
        private readonly IReadOnlyExtensibleGroup m_Group;

        public LoadgroupGroupPermission(IReadOnlyExtensibleGroup group)
        {
            m_Group = group;
        }

        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            //Load groups cannot be moved out of it's parent group.
            return newParent?.Group?.Id == m_Group.GetParent()?.Id;
        }

        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            //Load groups cannot be moved out of it's parent group.
            return newParent?.Group?.Id == m_Group.GetParent()?.Id;
        }

        public bool CanMoveInside(IProjectTreeGroup newParent)
        {
            // A null newParent gives a null Id, so it passes only when the load group itself has
            // no parent.
            return newParent?.Group?.Id == m_Group.GetParent()?.Id;
        }

        public bool CanPaste(IProjectTreeGroup newParent)
        {
            return false;
        }
    }
}
