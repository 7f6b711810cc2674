/*
 * Forbids moving a main switch device before, after or inside any tree item and pasting it
 * anywhere, so it stays where it was placed.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitchDevicePermission : IDevicePermission, IIdentifiablePermission
    {
        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
            => false;

        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
            => false;

        public bool CanMoveInside(IProjectTreeGroup newParent)
            => false;

        public bool CanPaste(IProjectTreeGroup newParent)
            => false;
    }
}
