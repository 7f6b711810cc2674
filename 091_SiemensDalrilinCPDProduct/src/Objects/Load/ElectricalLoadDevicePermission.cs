/*
 * Tree permission for electrical load devices that refuses every request: moving after, before or
 * inside a group and pasting all return false.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public class ElectricalLoadDevicePermission : IDevicePermission, IIdentifiablePermission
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
