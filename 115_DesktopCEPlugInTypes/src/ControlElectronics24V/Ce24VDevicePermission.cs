/*
 * Answers project-tree permission checks by refusing every move (after, before, inside) and every
 * paste, returning false for any parent group or target item passed in.
 */
using Cyravex.Plugin;
using Shared.Common.PlugIn;

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V;

public sealed class Ce24VDevicePermission : IDevicePermission, IIdentifiablePermission
{
    public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return false;
    }

    public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return false;
    }

    public bool CanMoveInside(IProjectTreeGroup newParent)
    {
        return false;
    }

    public bool CanPaste(IProjectTreeGroup newParent)
    {
        return false;
    }
}
