/*
 * Keeps the consumer lists of 24 V control electronics in step when control-unit-to-axis logical
 * connections are created or removed. When gates the rule on those changes outside project
 * loading, and Then handles removals before creations. For removals, connections are grouped by
 * control unit and the owning control electronics is resolved. Sensor module cabinets and terminal
 * modules found for each axis are then removed from its 24 V device unless the axis group itself
 * was deleted. For creations, the same consumers are added to a consumer group of the control
 * unit's 24 V device.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlElectronics24V;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

public sealed class UpdateCe24VConsumersOnCuAssignmentChange : IGraphManipulationRule
{
    private readonly IReadOnlyProject _project;
    private readonly ICable24VForCeDataFactory _cable24VForCuDataFactory;

    public string Name => nameof(UpdateCe24VConsumersOnCuAssignmentChange);

    public UpdateCe24VConsumersOnCuAssignmentChange(IReadOnlyProject project, ICable24VForCeDataFactory cable24VForCuDataFactory)
    {
        _project = project;
        _cable24VForCuDataFactory = cable24VForCuDataFactory;
    }

    public bool When(GraphChangeSet changeSet)
    {
        // A null change set or one raised while a project loads never triggers the rule, so
        // loading does not rewrite consumer lists.
        if (changeSet == null || changeSet.IsProjectLoading())
            return false;
            
        return changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.ControlUnitAxisConnection) ||
               changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.ControlUnitAxisConnection);
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        if (graph == null || changeSet == null)
            return;

        // Handle axis unassignments (connections removed)
        HandleAxisUnassignment(graph, changeSet);

        // Handle axis assignments (connections created)
        HandleAxisAssignment(graph, changeSet);
    }

    private void HandleAxisUnassignment(IGraph graph, GraphChangeSet changeSet)
    {
        // Materialising the lazy sequence resolves every control electronics id from the graph
        // before any removal transaction changes it.
        var axisUnassignmentInfos = GetAxisUnassignmentInfos(graph, changeSet).ToArray();

        foreach (var (controlElectronicsId, axes) in axisUnassignmentInfos)
        {
            // The id is null when the control unit had no group, and such entries are skipped.
            if (string.IsNullOrEmpty(controlElectronicsId))
                continue;

            var controlElectronics24V = GetCe24VByCe(controlElectronicsId);
            
            foreach (var (axisId, isAxisRemoved) in axes)
            {
                // Only process consumers when axis is unassigned (not removed)
                if (!isAxisRemoved)
                {
                    // Each consumer found for the axis is removed from the 24 V device of the
                    // control electronics that owned the control unit.
                    var cable24VConsumers = GetCable24VConsumers(axisId).ToArray();
                    foreach (var (consumerId, _) in cable24VConsumers)
                    {
                        controlElectronics24V.RemoveConsumerInTransaction(graph, consumerId);
                    }
                }
            }
        }
    }

    private void HandleAxisAssignment(IGraph graph, GraphChangeSet changeSet)
    {
        // Maps each source control unit id to the axis ids it was connected to in this change set.
        var assignedAxesPerCu = GetAssignedAxesPerCu(changeSet);

        foreach (var (cuId, axisIds) in assignedAxesPerCu)
        {
            var control24V = _project.ControlElectronics.GetCe24VByControlUnit(cuId);
            var consumerGroups = control24V.GetConsumerGroups().ToArray();
            foreach (var axisId in axisIds)
            {
                var cable24VConsumers = GetCable24VConsumers(axisId).ToArray();
                foreach (var (consumerId, consumerType) in cable24VConsumers)
                {
                    // The group is looked up by the control unit id, so every consumer of this
                    // control unit lands in the same consumer group.
                    var consumerGroup = consumerGroups.GetConsumerGroupByConsumer(cuId);
                    control24V.AddConsumerToConsumerGroupInTransaction(graph, consumerGroup.Id, consumerId, consumerType);
                }
            }
        }
    }

    /// <summary>
    /// Example: created connections CU1→A1, CU1→A2 and CU2→A3 give {CU1: [A1, A2], CU2: [A3]}, and
    /// grouping first keeps duplicate keys from reaching ToDictionary.
    /// </summary>
    private static Dictionary<string, string[]> GetAssignedAxesPerCu(GraphChangeSet changeSet)
    {
        return changeSet.CreatedLogicalConnections
            .Where(c => c.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection)
            .GroupBy(c => c.Source.Id)
            .ToDictionary(g => g.Key,
                g => g.Select(lc => lc.Target.Id)
                    .ToArray());
    }

    private static IEnumerable<AxisUnassignmentInfo> GetAxisUnassignmentInfos(
        IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        var axisUnassignmentGroups = changeSet.RemovedLogicalConnections
            .Where(c => c.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection)
            .GroupBy(c => c.Source.Id)
            .ToDictionary(g => g.Key, g => g.Select(lc => lc.Target.Id).ToArray());

        foreach (var (cuId, axisIds) in axisUnassignmentGroups)
        {
            // When the control unit device was itself removed in this change set, its group comes
            // from the removed-device record, otherwise from the device in the graph.
            var ceId = changeSet.RemovedDevices.Any(d => d.Device.Id == cuId)
                ? changeSet.RemovedDevices.First(d => d.Device.Id == cuId).Group?.Id
                : graph.GetDevice(cuId).GetGroup()?.Id;

            // Create a list of (axisId, isRemoved) tuples to track which axes are being removed vs unassigned
            var axesInfo = axisIds.Select(axisId => {
                // An axis counts as removed when a removed group in the change set has its id,
                // otherwise it was only unassigned.
                bool isAxisRemoved = changeSet.RemovedGroups.Any(gr => gr.Group.Id == axisId);
                return (axisId, isAxisRemoved);
            }).ToArray();

            yield return new AxisUnassignmentInfo(ceId, axesInfo);
        }
    }

    /// <summary>
    /// Yields sensor module cabinets first, then terminal modules, each tagged with its consumer
    /// type, and queries the factory again on every enumeration.
    /// </summary>
    private IEnumerable<(string id, ConsumerType consumerType)> GetCable24VConsumers(string axisId)
    {
        var sensorModuleCabinets = _cable24VForCuDataFactory.GetSensorModuleCabinetsForCe(axisId);
        foreach (var smx in sensorModuleCabinets)
        {
            yield return (smx.Id, ConsumerType.Smc);
        }

        var terminalModules = _cable24VForCuDataFactory.GetTerminalModulesForCe(axisId);
        foreach (var terminalModule in terminalModules)
        {
            yield return (terminalModule.Id, ConsumerType.TerminalModule);
        }
    }

    /// <summary>
    /// Resolves in two steps: the control electronics gives its Ce24VDeviceId, which then selects
    /// the 24 V device.
    /// </summary>
    public IControlElectronics24V GetCe24VByCe(string ceId)
    {
        var ce = _project.ControlElectronics.GetControlElectronics(ceId);
        var ce24VId = ce.Ce24VDeviceId;
        return _project.ControlElectronics.GetControlElectronics24V(ce24VId);
    }

    /// <summary>
    /// Pairs a control electronics id with each unassigned axis and whether that axis group was
    /// deleted.
    /// </summary>
    private sealed record AxisUnassignmentInfo(string ControlElectronicsId, (string AxisId, bool IsAxisRemoved)[] Axes);
}
