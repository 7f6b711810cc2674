/*
 * Reacts to project tree copy and paste of load distribution groups, which it recognizes by their
 * GroupTypeId property. On copy it serializes the ids of the group's primary and secondary axes as
 * JSON state. On paste it reads that state back, dispatches changes that restore each source
 * axis's original motor module onto the matching new axis, and registers the group's converters
 * with the paste target as DC link components. A load device or load container pasted into such a
 * group is placed under its primary axis. Cut, move and remove do nothing.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Desktop.Load.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;

public abstract class LoadDistributionProjectTreeListener : IProjectTreeListener
{
    private readonly IGraphChangeDispatcher _graphChangeDispatcher;
    private readonly INameService _nameService;
    /// <summary>
    /// Matched as a string against each group's GroupTypeId property to recognize this subclass's
    /// groups.
    /// </summary>
    protected abstract string GroupTypeId { get; }

    protected LoadDistributionProjectTreeListener(IGraphChangeDispatcher graphChangeDispatcher, INameService nameService)
    {
        _graphChangeDispatcher = graphChangeDispatcher;
        _nameService = nameService;
    }

    public object? OnCut(IEnumerable<IProjectTreeItem> items)
    {
        return null;
    }

    public void OnMoved(IGraph? graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup? source, IProjectTreeGroup? target)
    {
    }

    public void OnRemoved(IEnumerable<IProjectTreeItem> items)
    {
    }

    public object? OnCopy(IEnumerable<IProjectTreeItem> items)
    {
        // Only the first item is examined; the JSON array lists the primary axis first and the
        // secondary second, which is the order OnPasted reads.
        if (items.FirstOrDefault() is ProjectTreeGroup { Group: var group } && group.GetProperty("GroupTypeId") == GroupTypeId)
        {
            (IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis) = GetLoadDistributionAxes(group);
            return JsonConvert.SerializeObject(new[]
            {
                new OriginalMotorModuleCopyInfo(primaryAxis.Id),
                new OriginalMotorModuleCopyInfo(secondaryAxis.Id),
            });
        }

        return null;
    }

    public void OnPasted(IGraph? graph, IEnumerable<IProjectTreeItem>? items, IProjectTreeGroup? target, IEnumerable<object?>? states)
    {
        if (graph is null || items is null || target is null || !items.Any())
        {
            return;
        }

        IProjectTreeItem firstItem = items.FirstOrDefault();

        if (firstItem is ProjectTreeGroup { Group: var pastedTreeGroup } && pastedTreeGroup.GetProperty("GroupTypeId") == GroupTypeId)
        {
            (IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis) = GetLoadDistributionAxes(pastedTreeGroup);
            OriginalMotorModuleCopyInfo[] originalMotorModuleCopyInfos = GetOriginalMotorModuleCopyInfo(states);
            // Entry 0 restores onto the new primary and entry 1 onto the new secondary, matching
            // the order written by OnCopy.
            if (originalMotorModuleCopyInfos.Length != 0)
            {
                _graphChangeDispatcher.Dispatch(new CopyOriginalMotorModuleChange(graph, originalMotorModuleCopyInfos[0].axisId, primaryAxis.Id));
                _graphChangeDispatcher.Dispatch(new CopyOriginalMotorModuleChange(graph, originalMotorModuleCopyInfos[1].axisId, secondaryAxis.Id));
            }

            string[] convertersUnderLoadDistributionGroup = GetConvertersUnderLoadDistributionGroup(pastedTreeGroup).Select(converter => converter.Id).ToArray();
            if (convertersUnderLoadDistributionGroup.Any())
            {
                // The converters are registered against the paste target's group id.
                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, target.Group.Id) { AddedConverters = convertersUnderLoadDistributionGroup });
            }
        }

        // The code from here on applies only when the target itself is a load distribution group
        // of this type.
        if (target.Group.GetProperty("GroupTypeId") != GroupTypeId)
        {
            return;
        }

        if (firstItem is ProjectTreeDevice { Device.DeviceType.DeviceTypeId: var deviceTypeId } pastedDevice)
        {
            // A device counts as a load device when its parsed type id is in LoadDeviceIds; such a
            // device is placed into a load container under the primary axis.
            if (Guids4Plugin.LoadDeviceIds.Contains(Guid.Parse(deviceTypeId)))
            {
                IReadOnlyGroup? primaryAxis = GetPrimaryAxis(target.Group);
                LoadProjectTreeHelpers.EnsureLoadDevicePlacedInLoadContainer(_nameService, graph, pastedDevice.Device, primaryAxis);
            }
        }
        else if (firstItem is ProjectTreeGroup { Group: var pastedGroup } && pastedGroup.GetProperty("GroupTypeId") == Guids4Plugin.LoadContainerGroupTypeId.ToString())
        {
            // The pasted container goes under the primary axis, after which any other same-typed
            // group already there is removed.
            graph.Move(pastedGroup, GetPrimaryAxis(target.Group));
            RemoveReplacedGroups(graph, target, (ProjectTreeGroup)firstItem);
        }
    }

    private void RemoveReplacedGroups(IGraph graph, IProjectTreeGroup target, ProjectTreeGroup pastedGroup)
    {
        //My primary axis always exists in the Load Container Group, right after the pasting, there still exists another Load Container Group for a few seconds, in which it gets replaced with the copied Load Container Group.
        //Only after this replacing the same Load Container Group is inside the pasted Load Distribution Group and the original Load Container Group.
        //If this is not the case, we have to remove the duplicated Load Container Group manually, as we can't instantly remove it after pasting (would cause crashes).
        foreach (IReadOnlyGroup group in GetPrimaryAxis(target.Group).GetGroups().ToList())
        {
            // Groups are matched on GroupTypeId and differ from the pasted group by id; the ToList
            // snapshot lets the loop remove groups while iterating.
            if (group.GetProperty("GroupTypeId") == pastedGroup.Group.GetProperty("GroupTypeId") && group.Id != pastedGroup.Group.Id)
            {
                graph.Remove(group);
            }
        }
    }

    /// <summary>
    /// Returns the first state that is a string and deserializes to a non-empty
    /// OriginalMotorModuleCopyInfo array; if states is null or nothing matches, it returns an empty
    /// array.
    /// </summary>
    protected OriginalMotorModuleCopyInfo[] GetOriginalMotorModuleCopyInfo(IEnumerable<object?> states)
    {
        if (states is null)
        {
            return [];
        }

        foreach (object? state in states)
        {
            //States always come as string (serialized json).
            if (state is string serializedState && serializedState.TryDeserializeJson(out OriginalMotorModuleCopyInfo[]? originalMotorModuleCopyInfos)
                && originalMotorModuleCopyInfos.Any())
            {
                return originalMotorModuleCopyInfos;
            }
        }

        return [];
    }

    /// <summary>
    /// Must return the primary axis first and the secondary second, because copy and paste pair the
    /// axes by this order.
    /// </summary>
    protected abstract (IReadOnlyGroup, IReadOnlyGroup) GetLoadDistributionAxes(IReadOnlyGroup loadDistributionGroup);

    protected abstract IReadOnlyGroup GetPrimaryAxis(IReadOnlyGroup loadDistributionGroup);
    protected abstract IEnumerable<IReadOnlyDevice> GetConvertersUnderLoadDistributionGroup(IReadOnlyGroup loadDistributionGroup);
}
