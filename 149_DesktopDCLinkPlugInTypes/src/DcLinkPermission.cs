/*
 * Decides where a DC link group may be moved or pasted in the project tree. The decision depends
 * only on the proposed new parent and on the group given at construction. The sibling target of a
 * before or after move plays no part. Moves inside the group's current parent are always allowed.
 * Otherwise a multi-axis DC link may only go into a coupled-single-axis multi group, and a
 * coupled-single-axis DC link only into a multi-axis one.
 */
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Desktop.Common.PlugIn.Types.Extensions;

namespace Desktop.DCLink.PlugIn.Types
{
    public sealed class DcLinkPermission : IExtensibleGroupPermission
    {
        /// <summary>
        /// Stays null if the constructor receives null, and then every check returns false.
        /// </summary>
        private readonly IReadOnlyExtensibleGroup dcLinkGroup;

        public DcLinkPermission(IReadOnlyExtensibleGroup dcLink)
        {
            dcLinkGroup = dcLink;
        }

        /// <summary>
        /// Before and after positions get the same answer as a move inside, because only the new
        /// parent matters.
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
            if (newParent == null || dcLinkGroup == null)
            {
                return false;
            }

            // Reordering within the current parent never changes the DC link kind, so it is
            // accepted without the kind check.
            if (newParent.IsSameGroup(dcLinkGroup.GetParent()))
            {
                return true;
            }

            if (dcLinkGroup.IsMultiAxisDcLink())
            {
                return newParent.IsMultiGroupWithKind(MultiAxisGroupKind.CoupledSingleAxis);
            }

            // Any DC link that is neither multi-axis nor coupled single axis gets false here.
            return dcLinkGroup.IsCoupledSingleAxisDcLink() && newParent.IsMultiGroupWithKind(MultiAxisGroupKind.MultiAxis);
        }

        /// <summary>
        /// Same kind rules as CanMoveInside, but without the same-parent shortcut. Pasting into a
        /// parent of the same kind is refused.
        /// </summary>
        public bool CanPaste(IProjectTreeGroup newParent)
        {
            if (newParent == null || dcLinkGroup == null)
            {
                return false;
            }

            if (dcLinkGroup.IsMultiAxisDcLink())
            {
                return newParent.IsMultiGroupWithKind(MultiAxisGroupKind.CoupledSingleAxis);
            }

            return dcLinkGroup.IsCoupledSingleAxisDcLink() && newParent.IsMultiGroupWithKind(MultiAxisGroupKind.MultiAxis);
        }
    }
}
