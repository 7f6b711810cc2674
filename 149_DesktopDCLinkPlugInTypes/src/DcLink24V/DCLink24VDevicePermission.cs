// Project-tree permission of the DC link 24 V device (written from its one caller, DCLink24VDeviceType): like the first commit's Ce24VDevicePermission (115), a 24 V device is never moved or pasted.
using Cyravex.Plugin;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

public sealed class DCLink24VDevicePermission : IDevicePermission
{
    public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target) => false;

    public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target) => false;

    public bool CanMoveInside(IProjectTreeGroup newParent) => false;

    public bool CanPaste(IProjectTreeGroup newParent) => false;
}
