using Cyravex.Plugin;
using Desktop.Common.PlugIn.Types.ProjectTree;

namespace Desktop.DCLink.PlugIn.Types.CsmGroup;

/// <summary>
/// Permission-Object for the resource group.
/// </summary>
public sealed class CsmGroupPermissions(IReadOnlyExtensibleGroup csmGroup) : IExtensibleGroupPermission
{
    /// <summary>
    /// The CanMoveAfter method checks if a resource group can be moved after a target group.
    /// </summary>
    /// <param name="newParent">The parent source project group in the project tree.</param>
    /// <param name="target">The target project tree item in the project tree.</param>
    /// <returns>True if the resource group can be moved after a csm-group, false otherwise.</returns>
    public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        // Moving after a target is allowed exactly when moving inside the new parent is; the
        // target item plays no part.
        return CanMoveInside(newParent);
    }

    /// <summary>
    /// The CanMoveBefore method checks if a resource group can be moved before a target group.
    /// </summary>
    /// <param name="newParent">The source parent project group in the project tree.</param>
    /// <param name="target">The target project tree item in the project tree.</param>
    /// <returns>True if the resource group can be moved before a csm-group, false otherwise.</returns>
    public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        // Same rule as CanMoveAfter: only the parent decides, the target is ignored.
        return CanMoveInside(newParent);
    }

    /// <summary>
    /// The CanMoveInside method checks if a csm-group can moved inside a parent group.
    /// </summary>
    /// <param name="newParent">The parent source project group in the project tree.</param>
    /// <returns>True if a csm-group can be moved inside a parent group, false otherwise.</returns>
    public bool CanMoveInside(IProjectTreeGroup newParent)
    {
        // The only move allowed is within the current parent, i.e. reordering among siblings;
        // moving to any other group is refused.
        if (CommonProjectTreeHelpers.IsSameGroup(newParent, csmGroup.GetParent()))
        {
            return true; //special case: It's okay to move a group in itself.
        }

        return false;
    }

    /// <summary>
    /// The CanPaste method checks if the resource group can be copied and pasted.
    /// </summary>
    /// <param name="newParent">The new parent source project group in the project tree.</param>
    /// <returns>Returns if a copy and paste of a resource group is possible.</returns>
    public bool CanPaste(IProjectTreeGroup newParent)
    {
        // Pasting a csm-group is never allowed, whatever the target parent.
        return false;
    }
}
