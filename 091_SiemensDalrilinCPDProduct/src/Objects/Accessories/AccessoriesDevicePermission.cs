/*
 * Denies moving and pasting the device this is attached to in the project tree: each of the four
 * checks returns false, whatever the new parent group or neighbouring item.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class AccessoriesDevicePermission: IDevicePermission, IIdentifiablePermission
    {
        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target) {
            return false;
        }

        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target) {
            return false;
        }

        public bool CanMoveInside(IProjectTreeGroup newParent) {
            return false;
        }

        public bool CanPaste(IProjectTreeGroup newParent) {
            return false;
        }
    }
}
