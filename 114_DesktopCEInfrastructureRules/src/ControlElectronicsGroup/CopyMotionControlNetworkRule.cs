/*
 * Creates motion control networks for newly created control units in newly created control
 * electronics groups that have a CPU. A control unit qualifies when it has at least one axis
 * connection. Its CPU device then gets a new network named after it, joined by every connected
 * axis group, unless an existing motion control network already reaches one of those axes. When
 * and Then work out the same selection, through GetRelevantGroupIds and then
 * GetRelevantControlUnitIds. Both methods throw on a null change set and do nothing during project
 * loading.
 */
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

public class CopyMotionControlNetworkRule : IGraphManipulationRule
{
    public string Name => GetType().Name;

    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            throw new ArgumentNullException(nameof(changeSet));
        }

        if (changeSet.IsProjectLoading())
        {
            return false;
        }

        var changedCeGroupIds = GetRelevantGroupIds(changeSet);
        var relevantControlUnitIds = GetRelevantControlUnitIds(changeSet, changedCeGroupIds);

        // Both lists are lazy queries, and Any evaluates them here only until the first match.
        return changedCeGroupIds.Any() && relevantControlUnitIds.Any();
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            throw new ArgumentNullException(nameof(changeSet));
        }

        if (graph is null)
        {
            throw new ArgumentNullException(nameof(graph));
        }

        var changedCeGroupIds = GetRelevantGroupIds(changeSet);
        var relevantControlUnitIds = GetRelevantControlUnitIds(changeSet, changedCeGroupIds);
        // Only existing networks of the motion control type count when checking whether the axes
        // are already networked.
        var motionControlNetworks = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType);

        // Despite its name, the loop variable holds control unit device ids taken from
        // GetRelevantControlUnitIds.
        foreach (var ceGroupId in relevantControlUnitIds)
        {
            var cu = graph.GetDevice(ceGroupId);
            var connectedAxes = cu.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection)
                .Select(x => x.Target.Id);

            if (connectedAxes.Any())
            {
                // Uses the first CPU connection of the control unit's group, and gives null when
                // the group has none.
                var cpuDeviceId = cu.GetGroup().GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection)
                    .FirstOrDefault()?.Target?.Id;

                // For example, a control unit with axes A1 and A2, where A2 is already in a motion
                // control network, gets no new network. A missing CPU id also skips creation.
                if (!string.IsNullOrEmpty(cpuDeviceId) && !motionControlNetworks.Any(x => x.GetConnectedExtensibleGroups().Any(g => connectedAxes.Contains(g.Id))))
                {
                    var cuDevice = graph.GetDevice(cpuDeviceId);
                    // The CPU device is connected first, then each axis group is looked up by id
                    // and connected.
                    var mcNetwork = graph.CreateNetwork(cuDevice.GetName(), new MotionControlNetworkType());
                    mcNetwork.Connect(cuDevice);

                    foreach (var axId in connectedAxes)
                    {
                        var axGroup = graph.GetExtensibleGroup(axId);
                        mcNetwork.Connect(axGroup);
                    }
                }
            }
        }
    }

    private IEnumerable<string> GetRelevantGroupIds(GraphChangeSet changeSet)
    {
        // Only groups created in this change set that already have a CPU connection are selected.
        return changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
                    .Where(x => x.Type is ControlElectronicsGroupType)
                    .Where(x => x.GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection).Any())
                    .Select(x => x.Id);
    }

    private IEnumerable<string> GetRelevantControlUnitIds(GraphChangeSet changeSet, IEnumerable<string> relevantCEGroupIds)
    {
        // The device type is matched by comparing its id string with the control unit type id
        // turned into a string. A device also needs its group among the given ids and at least one
        // axis connection.
        return changeSet.CreatedDevices
                    .Where(x => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString())
                    .Where(x => relevantCEGroupIds.Contains(x.GetGroup().Id))
                    .Where(x => x.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection).Any())
                    .Select(x => x.Id);
    }
}
