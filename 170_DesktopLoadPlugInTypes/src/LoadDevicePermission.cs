/*
 * Decides what a load device may do in the project tree. It can never be moved, and it can be
 * pasted only under certain axis, load distribution or load container groups. CanPaste sorts the
 * target group into those cases. It uses TryGetLoadContainerGroup to find a load container under a
 * gantry group's leading axis or a main-sub group's main axis, and leaves the container checks to
 * LoadProjectTreeHelpers.
 */
using System.Linq;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Load.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Load.DomainModel.MechanicalSystems;

namespace Desktop.Load.PlugIn.Types;

public class LoadDevicePermission : IDevicePermission
{
    private readonly IReadOnlyDevice _device;
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    public LoadDevicePermission(IReadOnlyDevice device, IMechanicalSystemsLoader mechanicalSystemsLoader)
    {
        _device = device;
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
    }

    /// <summary>
    /// All three move checks return false whatever the arguments.
    /// </summary>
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
        var group = newParent.Group as IReadOnlyExtensibleGroup;

        // An axis is accepted directly only when it is neither a gantry axis nor a main-sub axis.
        var isAxisLoadGroupWithoutContainer =
            group!.IsAxis() && !group.IsGantryAxis() && !group.IsMainSubAxis();

        // True when a load container child was found, in which case groupWithLoadContainer holds
        // it.
        var isLoadDistributionLoadGroupWithoutContainer =
            TryGetLoadContainerGroup(group, out var groupWithLoadContainer);

        // Because && binds tighter than ||, this accepts either a qualifying plain axis, or a load
        // distribution group with no load container found.
        if (isAxisLoadGroupWithoutContainer || group.IsLoadDistributionGroup() && !isLoadDistributionLoadGroupWithoutContainer)
            return true;

        // Otherwise, a load container target is checked itself. A group with a found container is
        // checked through that container. Anything else is refused.
        return group.IsLoadContainer()
            ? LoadProjectTreeHelpers.CanPasteIntoLoadContainer(group, _mechanicalSystemsLoader, _device)
            : isLoadDistributionLoadGroupWithoutContainer &&
              LoadProjectTreeHelpers.CanPasteIntoLoadContainer(groupWithLoadContainer, _mechanicalSystemsLoader,
                  _device);
    }

    private static bool TryGetLoadContainerGroup(IReadOnlyExtensibleGroup extensibleGroup, out IReadOnlyExtensibleGroup loadContainerGroup)
    {
        loadContainerGroup = null;
        // Both lookups run, and the ?? operator prefers the gantry's leading axis over the
        // main-sub group's main axis.
        var gantryGroup = extensibleGroup.IsGantryGroup() ? extensibleGroup.GetLeadingAxis() : null;
        var loadDistributionGroup = extensibleGroup.IsMainSubGroup() ? extensibleGroup.GetMainAxis() : null;
        var axisGroup = gantryGroup ?? loadDistributionGroup;
        // The first child whose "GroupTypeId" property equals the load container group type Guid
        // string is taken. A group that is neither gantry nor main-sub leaves the result null and
        // returns false.
        if (axisGroup != null)
            loadContainerGroup = axisGroup.GetGroups().FirstOrDefault(group =>
                group.GetProperty("GroupTypeId")
                    .Equals(Guids4Plugin.LoadContainerGroupTypeId.ToString())) as IReadOnlyExtensibleGroup;
        return loadContainerGroup != null;
    }
}
