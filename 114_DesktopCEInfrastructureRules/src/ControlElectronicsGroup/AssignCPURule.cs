/*
 * Keeps a status result for each control electronics group in step with its CPU selection. It
 * reacts to CPU connections being created or removed and to changes of the group property
 * CpuOrderNumber. It posts an error when a group has a CPU connection but an empty order number,
 * and otherwise posts an empty result of type None that clears it. Then handles order-number
 * changes first, then new connections, then removals, and every result is filed under RuleId.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

public class AssignCPURule : IGraphTriggeredRule
{
    /// <summary>
    /// Every UpdateResult call in this class passes this fixed id, so it is the key under which
    /// this rule's results are stored.
    /// </summary>
    public Guid RuleId => new("330234EF-C440-465D-AFF6-20925C00F476");
    public string Name => GetType().Name;

    /// <summary>
    /// Returns true if any one of the three triggers is present, and false for a null change set.
    /// </summary>
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        // Handle changes of CPU selection - CPU connection change events and CPU order number property changes
        return changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.ControlElectronicsCPUConnection) ||
               changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.ControlElectronicsCPUConnection) ||
               changeSet.GroupChanges.Any(x => x.PropertyName == "CpuOrderNumber");
    }
    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            return;
        }

        // ToList fixes the created list once, so the Contains check in the removal filter below
        // does not enumerate the change set again for each removed connection.
        var createdLogicalConnections = changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlElectronicsCPUConnection).ToList();
        // Removals whose source group also gained a CPU connection in the same change set, as in a
        // CPU swap, are dropped. Without this, the clearing result from the unassignment would
        // overwrite the result just posted by the assignment. The query is lazy and runs only in
        // the loop below.
        var removedLogicalConnections = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlElectronicsCPUConnection)
            .Where(x => !createdLogicalConnections.Select(c => c.Source.Id).Contains(x.Source.Id));

        foreach (var filteredChange in changeSet.GroupChanges.Where(x => x.PropertyName == "CpuOrderNumber"))
        {
            HandleCPUOrderNumberChanges(statusCalculationService, filteredChange);
        }

        foreach (var createdConnection in createdLogicalConnections)
        {
            HandleCPUAssignment(statusCalculationService, graph, createdConnection);
        }

        foreach (var removedConnection in removedLogicalConnections)
        {
            HandleCPUUnassignment(statusCalculationService, removedConnection);
        }
    }

    private void HandleCPUOrderNumberChanges(IStatusCalculationService statusCalculationService, GroupChange change)
    {
        // The empty result of type None is the default and clears any earlier error for this rule
        // on the group.
        var calculationResult = new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.None);

        // Result for CE with CPU assigned but no specific CPU selected
        var ceCPUOrder = change.Group.RestoreString("CpuOrderNumber");
        // An error needs both conditions. For example, a cleared order number on a group that
        // still has a CPU connection gives an error, while the same change on a group with no CPU
        // connection gives None.
        if (change.Group.GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection).Any() && string.IsNullOrEmpty(ceCPUOrder))
        {
            calculationResult = new TstCalculationResult(
                    "ID_CE_NonspecificCpuOrControllerTitle",
                    "ID_CE_NonspecificCpuOrControllerMessage",
                    CalculationResultType.Error);
        }
        // The null-conditional skips the update when no status service is given.
        statusCalculationService?.UpdateResult(change.Group, RuleId, calculationResult);
    }

    private void HandleCPUAssignment(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, ILogicalConnection logicalConnection)
    {
        var calculationResult = new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.None);

        // Get the CE associated with the CPU
        var ceIdentifier = logicalConnection.Source.Id;
        // The connection's source is the control electronics group, so its own order number
        // decides the result.
        var ceGroup = graph.GetExtensibleGroup(ceIdentifier);
        var ceCPUOrder = ceGroup.RestoreString("CpuOrderNumber");
        if (string.IsNullOrEmpty(ceCPUOrder))
        {
            calculationResult = new TstCalculationResult(
                    "ID_CE_NonspecificCpuOrControllerTitle",
                    "ID_CE_NonspecificCpuOrControllerMessage",
                    CalculationResultType.Error);
        }
        
        statusCalculationService?.UpdateResult(logicalConnection.Source.Id, RuleId, calculationResult);
    }

    private void HandleCPUUnassignment(IStatusCalculationService statusCalculationService, ILogicalConnection logicalConnection)
    {
        // Unassigning a CPU always resets the group's result to None, whatever its order number.
        var calculationResult = new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.None);
        statusCalculationService?.UpdateResult(logicalConnection.Source.Id, RuleId, calculationResult);
    }
}
