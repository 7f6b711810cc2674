using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.PlugIn.Types.ProjectTree
{
    /// <summary>
    /// Decides where an axis may be moved or pasted in the project tree, based on its drive type
    /// and whether it is a gantry or main/sub axis.
    /// </summary>
    public sealed class AxisPermission : IExtensibleGroupPermission
    {
        private IReadOnlyExtensibleGroup _axis;

        public AxisPermission(IReadOnlyExtensibleGroup axis)
        {
            _axis = axis;
        }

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
            if (newParent == null || _axis == null)
            {
                return false;
            }

            // Reordering within the current parent is always allowed, even for gantry and main/sub
            // axes that may not change parent.
            if (CommonProjectTreeHelpers.IsSameGroup(newParent, _axis.GetParent()))
            {
                return true;
            }

            // Gantry and main/sub axes never leave their parent, by move or by paste.
            if (_axis.IsGantryAxis() || _axis.IsMainSubAxis())
            {
                return false;
            }

            switch (_axis.GetDriveType())
            {
                case AxisDriveType.ExtraLowVoltageExternalAxis:
                case AxisDriveType.ExtraLowVoltageIntegratedAxis:
                case AxisDriveType.SingleAxis:
                    // A single axis with CUA may only move between regular groups; any other axis
                    // of these types may move into any regular group.
                    return _axis.IsSingleAxisWithCUA() ? _axis.IsInRegularGroup() && newParent.IsRegularGroup() : newParent.IsRegularGroup() ;
                // Other drive types, such as coupled single and multi axes, can only be reordered in place,
                // never moved to another parent.
                default:
                    return false;
            }
        }

        public bool CanPaste(IProjectTreeGroup newParent)
        {
            if (newParent == null || _axis == null)
            {
                return false;
            }

            // Unlike a move, a paste is not allowed into the axis's current parent here, so gantry
            // and main/sub axes can never be pasted.
            if (_axis.IsGantryAxis() || _axis.IsMainSubAxis())
            {
                return false;
            }

            switch (_axis.GetDriveType())
            {
                case AxisDriveType.SingleAxis:
                    // A single axis with CUA cannot be pasted into a DC link; other single axes can.
                    return _axis.IsSingleAxisWithCUA()
                        ? newParent.IsRegularGroup()
                        : newParent.IsRegularGroup() || newParent.IsDcLink();
                case AxisDriveType.ExtraLowVoltageExternalAxis:
                case AxisDriveType.ExtraLowVoltageIntegratedAxis:
                    return newParent.IsRegularGroup();
                case AxisDriveType.CoupledSingleAxis:
                    // A coupled single axis may only join a coupled single-axis DC link, besides a
                    // regular group.
                    return newParent.IsRegularGroup() || newParent.IsCoupledSingleAxisDcLink();
                case AxisDriveType.MultiAxis:
                    // A multi axis may only join a multi-axis DC link, besides a regular group.
                    return newParent.IsRegularGroup() || newParent.IsMultiAxisDcLink();
                default:
                    return false;
            }
        }
    }
}
