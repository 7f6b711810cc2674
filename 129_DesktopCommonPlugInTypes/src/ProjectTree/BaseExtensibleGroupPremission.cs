/*
 * Default permissions for moving and pasting extensible groups in the project tree. Everything is
 * allowed except a move before or after a null target, and each check is virtual so subclasses can
 * narrow it.
 */
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types.ProjectTree
{
    public class BaseExtensibleGroupPremission : IExtensibleGroupPermission
    {
        public virtual bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            if (target == null)
                return false;

            return true;
        }

        public virtual bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            if (target == null)
                return false;

            return true;
        }

        public virtual bool CanMoveInside(IProjectTreeGroup newParent)
        {
            return true;
        }

        public virtual bool CanPaste(IProjectTreeGroup newParent)
        {
            return true;
        }
    }
}
