using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

/// <summary>
/// Base class for rules that handle double motor module assignments.
/// </summary>
public abstract class DmmAssignmentRuleBase<T> : IGraphManipulationRule where T : IReadOnlyLogicalConnectable
{
    /// <inheritdoc />
    public abstract string Name { get; }
    /// <inheritdoc />
    public abstract void Then(IGraph graph, GraphChangeSet changeSet);
    /// <inheritdoc />
    public abstract bool When(GraphChangeSet changeSet);

    protected abstract List<ILogicalConnection>? GetLogicalConnectionsForAssignedAxes(IGraph graph, GraphChangeSet changeSet);

    /// <summary>
    /// Walks subgroups recursively; in each subgroup the first device with a double-motor-module
    /// connection contributes its own ID and its target's ID. Returns false only for a null root.
    /// </summary>
    protected bool TryGetFullyConnectedDmmsUnderGroup(IReadOnlyGroup rootGroupInfo, out List<string>? dmms)
    {
        dmms = new List<string>();
        if (rootGroupInfo == null)
        {
            return false;
        }

        foreach (var subGroup in rootGroupInfo.GetGroups())
        {
            // Only the first connected device in a subgroup counts, and subgroups that have one
            // are not searched further.
            var hasDmmConnection = subGroup.GetDevices().FirstOrDefault(x => x.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection).Any());
            if (hasDmmConnection != null)
            {
                dmms.Add(hasDmmConnection.Id);
                dmms.Add(hasDmmConnection.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection).FirstOrDefault()!.Target.Id);
            }
            else
            {
                if (TryGetFullyConnectedDmmsUnderGroup(subGroup, out List<string>? subGroupDmms) && subGroupDmms?.Count > 0)
                {
                    // Union removes IDs already collected from other branches.
                    dmms = dmms.Union(subGroupDmms).ToList();
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Collects the IDs of axis-type groups; subgroups of an axis group are not searched.
    /// </summary>
    protected bool TryGetAxisInfosUnderGroup(IReadOnlyGroup rootGroupInfo, out IList<string>? axisIds)
    {
        axisIds = [];
        if (rootGroupInfo == null)
        {
            return false;
        }

        foreach (var subGroupInfo in rootGroupInfo.GetGroups())
        {
            if (Guids4Plugin.AxisGroupTypeId.ToString().Equals(subGroupInfo?.GetProperty("GroupTypeId" /* IGroupDefinition is declared nowhere */)))
            {
                axisIds.Add(subGroupInfo?.Id!);
            }
            else
            {
                if (TryGetAxisInfosUnderGroup(subGroupInfo, out IList<string>? slaveIds) && slaveIds is { Count: > 0 })
                {
                    axisIds = axisIds.Union(slaveIds).ToList();
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Logical Connection is only valid if it is not a leftover of assignment removal.
    /// (In this case the source device would not contain any article anymore)
    /// </summary>
    protected List<ILogicalConnection> GetCreatedLogicalConnectionsForPrimaryDmms(IGraph graph, GraphChangeSet changeSet)
    {
        List<ILogicalConnection> newDmmConnections = new List<ILogicalConnection>();
        // Keeps a new connection only if its source device still has an article in the
        // "MotorModule" container, so connections left over from removing an assignment are
        // ignored.
        foreach (var connection in changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection))
        {
            string? sourceId = connection?.Source?.Id;
            if (string.IsNullOrEmpty(sourceId) == false)
            {
                IDevice? device = graph.GetDevice(sourceId);
                bool devipeHasArticleInMotorModule = device?.GetContainers()
                .FirstOrDefault(c => c.ContainerType == "MotorModule")?.GetArticles().Any() == true;
                if (devipeHasArticleInMotorModule)
                {
                    newDmmConnections.Add(connection!);
                }
            }
        }
        return newDmmConnections;
    }

    /// <summary>
    /// true only if both source and target devices are available
    /// </summary>
    protected bool TryGetSourceAndTargetDevices(IGraph graph, ILogicalConnection dmmConnection, out IDevice? sourceDevice, out IDevice? targetDevice)
    {
        sourceDevice = null;
        targetDevice = null;

        // Both out values stay null unless their IDs resolve; sourceDevice may be set while the
        // method still returns false.
        string? sourceId = dmmConnection?.Source?.Id;
        if (string.IsNullOrEmpty(sourceId))
        {
            return false;
        }
        sourceDevice = graph.GetDevice(sourceId);
        if (sourceDevice == null)
        {
            return false;
        }

        string? targetId = dmmConnection?.Target?.Id;
        if (string.IsNullOrEmpty(targetId))
        {
            return false;
        }
        targetDevice = graph.GetDevice(targetId);
        if (targetDevice == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// true only if any one of source and target axis's connected devices are available
    /// </summary>
    /// <remarks>since the target devices are defined by their logical connections, we need to search for all the connectable target devices into the graph and then find any one of then which has the logical connection with source and target axis</remarks>
    protected bool TryGetSourceAndTarget(IGroup sourceAxis, IGroup targetAxis, T[]? connectableParents, out T sourceDeviceConnected, out T targetDeviceConnected)
    {
        sourceDeviceConnected = default;
        targetDeviceConnected = default;

        if (connectableParents == null)
        {
            return false;
        }

        // With several matching parents the last one wins; true needs only one of the two sides
        // found, so either out value may still be default.
        foreach (var connectableParent in connectableParents)
        {
            if (connectableParent.GetLogicalConnections().Any(x => x?.Target?.Id == sourceAxis.Id))
            {
                sourceDeviceConnected = connectableParent;
            }

            if ((connectableParent).GetLogicalConnections().Any(x => x?.Target?.Id == targetAxis.Id))
            {
                targetDeviceConnected = connectableParent;
            }
        }

        if (sourceDeviceConnected is null && targetDeviceConnected is null)
        {
            return false;
        }

        return true;
    }
}
