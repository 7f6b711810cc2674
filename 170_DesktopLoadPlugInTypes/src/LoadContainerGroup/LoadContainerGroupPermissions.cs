/*
 * Decides where a load container group may be dropped or pasted in the project tree. Moving before
 * or after a sibling is always refused. Moving inside a group, or pasting into it, is allowed only
 * when IsAllowed accepts the target parent. IsAllowed looks the parent up in the graph.
 */
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;

namespace Desktop.Load.PlugIn.Types.LoadContainerGroup;

public class LoadContainerGroupPermissions : IExtensibleGroupPermission
{
    private readonly IReadOnlyGraph _graph;

    public LoadContainerGroupPermissions(IReadOnlyGraph graph)
    {
        _graph = graph;
    }

    /// <summary>
    /// A target is accepted if it is a load distribution group, or an axis that is neither a gantry
    /// axis nor a main/sub axis.
    /// </summary>
    private bool IsAllowed(IReadOnlyGroup? group)
    {
        if (group == null)
        {
            return false;
        }

        IReadOnlyExtensibleGroup? parentGroup = _graph.GetExtensibleGroup(group.Id);

        bool isLoadDistributionGroup = parentGroup.IsLoadDistributionGroup();

        bool isAxisGroup = parentGroup.IsAxis() && !parentGroup.IsGantryAxis() && !parentGroup.IsMainSubAxis();

        return isLoadDistributionGroup || isAxisGroup;
    }

    /// <summary>
    /// Reordering among siblings is never permitted.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return false;
    }

    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return false;
    }

    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool CanMoveInside(IProjectTreeGroup newParent)
    {
        // A null tree group or a null inner group is passed on as null, and IsAllowed rejects it.
        return IsAllowed(newParent?.Group);
    }

    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool CanPaste(IProjectTreeGroup newParent)
    {
        return IsAllowed(newParent?.Group);
    }
}
