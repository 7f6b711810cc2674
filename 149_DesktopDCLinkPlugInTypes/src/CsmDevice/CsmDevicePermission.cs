/*
 * Restricts project tree drag and drop for a CSM device: it may only be reordered within the group
 * it already belongs to, and it can never be pasted.
 */
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.DCLink.PlugIn.Types.CsmDevice;

public sealed class CsmDevicePermission : IDevicePermission
{
    private readonly IReadOnlyDevice _csmDevice;
        
    public CsmDevicePermission(IReadOnlyDevice csmDevice)
    {
        _csmDevice = csmDevice;
    }

    /// <summary>
    /// The target item is ignored, so placing before or after is allowed exactly when moving inside
    /// the new parent is allowed.
    /// </summary>
    public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return CanMoveInside(newParent);
    }

    public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return CanMoveInside(newParent);
    }

    public bool CanMoveInside(IProjectTreeGroup newParent)
    {
        return CommonProjectTreeHelpers.IsSameGroup(newParent, _csmDevice.GetGroup());
    }
        
    public bool CanPaste(IProjectTreeGroup newParent)
    {
        return false;
    }
}
