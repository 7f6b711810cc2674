/*
 * Decides where a load distribution group may be moved or pasted in the project tree. Moving
 * before, after or inside a target all reduce to the same parent check. Pasting depends on whether
 * any axis in the group has an extra-low-voltage drive type.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;

public abstract class LoadDistributionPermission : IExtensibleGroupPermission
{
    private IReadOnlyExtensibleGroup? _loadDistributionGroup;

    protected LoadDistributionPermission(IReadOnlyExtensibleGroup loadDistributionGroup)
    {
        _loadDistributionGroup = loadDistributionGroup;
    }

    public bool CanMoveAfter(IProjectTreeGroup? newParent, IProjectTreeItem target)
    {
        return CanMoveInside(newParent);
    }

    public bool CanMoveBefore(IProjectTreeGroup? newParent, IProjectTreeItem target)
    {
        return CanMoveInside(newParent);
    }

    public bool CanMoveInside(IProjectTreeGroup? newParent)
    {
        // With no target or no group, every move is refused.
        if (newParent is null || _loadDistributionGroup is null)
        {
            return false;
        }

        //Group is inside a regular group and is moved into a regular group.
        bool isGroupInsideRegularGroup = _loadDistributionGroup.IsInRegularGroup() && newParent.IsRegularGroup();

        //Group is already in newParent.
        bool sameGroup = CommonProjectTreeHelpers.IsSameGroup(newParent, _loadDistributionGroup.GetParent());

        // A group inside a regular group may go into any regular group; a group under any other
        // kind of parent may only stay under its current parent.
        if (isGroupInsideRegularGroup || sameGroup)
        {
            return true;
        }

        return false;
    }

    public bool CanPaste(IProjectTreeGroup? newParent)
    {
        if (newParent is null || _loadDistributionGroup is null)
        {
            return false;
        }

        // If any axis child has an extra-low-voltage drive type, pasting is restricted to regular
        // groups; otherwise DC links and multi-axis DC links are also accepted.
        if (_loadDistributionGroup.GetGroups().Where(x => x.IsAxis()).Select(AxisHelper.GetDriveType).Any(x => x.IsExtraLowVoltage()))
        {
            return newParent.IsRegularGroup();
        }

        return newParent.IsRegularGroup() || newParent.IsDcLink() || newParent.IsMultiAxisDcLink();
    }
}
