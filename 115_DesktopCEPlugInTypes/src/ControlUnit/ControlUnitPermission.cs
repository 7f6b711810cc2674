/*
 * Refuses every move before, after or into a project-tree group and every paste, so a control unit
 * cannot be relocated or pasted anywhere.
 */
using Cyravex.Plugin;

namespace Desktop.CE.PlugIn.Types.ControlUnit
{
    /// <summary>
    /// This class limits the interactions with the Control Unit.
    /// </summary>
    internal class ControlUnitPermission : IDevicePermission, IIdentifiablePermission
    {
        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target) => false;

        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target) => false;

        public bool CanMoveInside(IProjectTreeGroup newParent) => false;

        public bool CanPaste(IProjectTreeGroup newParent) => false;
    }
}
