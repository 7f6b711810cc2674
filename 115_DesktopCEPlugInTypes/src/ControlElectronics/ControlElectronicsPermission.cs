/*
 * Decides whether a control-electronics group may be moved or pasted in the project tree. Moving
 * before, after or inside all reduce to one check on the new parent. The group may stay under its
 * current parent or go into a MultiAxis multi-group. Pasting allows only the latter.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;

namespace Desktop.CE.PlugIn.Types.ControlElectronics
{
    public sealed class ControlElectronicsPermission : IExtensibleGroupPermission
    {
        /// <summary>
        /// Set once in the constructor and never checked there; a null group makes every move check
        /// return false.
        /// </summary>
        private IReadOnlyExtensibleGroup _controlElectronics;

        public ControlElectronicsPermission(IReadOnlyExtensibleGroup controlElectronics)
        {
            _controlElectronics = controlElectronics;
        }

        /// <summary>
        /// The target item plays no part; only the new parent decides, as for CanMoveBefore.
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
            if (newParent == null || _controlElectronics == null)
                return false;

            // Reordering under the current parent is allowed whatever kind of group that parent
            // is.
            if (CommonProjectTreeHelpers.IsSameGroup(newParent, _controlElectronics.GetParent()))
                return true;

            // Otherwise the only allowed new parent is a multi-group of kind MultiAxis.
            return newParent.IsMultiGroupWithKind(MultiAxisGroupKind.MultiAxis);
        }

        /// <summary>
        /// Pasting does not look at the current parent, so it is allowed only into a MultiAxis
        /// multi-group.
        /// </summary>
        public bool CanPaste(IProjectTreeGroup newParent)
        {
            // A null parent is refused before the multi-group check runs.
            if (newParent == null)
                return false;

            return newParent.IsMultiGroupWithKind(MultiAxisGroupKind.MultiAxis);
        }
    }
}
