/*
 * Lets a multi-axis item be moved, reordered or pasted only into a regular project tree group;
 * every check defers to CanMoveInside, so the target item is ignored.
 */
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;

namespace Desktop.Multiaxis.Plugin.Types.ProjectTree;

public sealed class MultiAxisPermission : IExtensibleGroupPermission
{
    public bool CanMoveInside(IProjectTreeGroup newParent)
    {
        // A missing parent refuses the operation.
        if (newParent is null)
        {
            return false;
        }

        return newParent.IsRegularGroup();
    }

    public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return CanMoveInside(newParent);
    }

    public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return CanMoveInside(newParent);
    }

    public bool CanPaste(IProjectTreeGroup newParent)
    {
        return CanMoveInside(newParent);
    }
}
