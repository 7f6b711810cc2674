/*
 * Handles control electronics groups created by a change outside project loading. When such a
 * group carries a CpuOrderNumber property but has no CPU connection, it asks the project's control
 * electronics service to unassign the CPU from that group. The project comes in through the
 * primary constructor.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

public class CleanUpControlElectronicsRule(IProject project) : IGraphManipulationRule
{
    public string Name => GetType().Name;

    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        return !changeSet.IsProjectLoading() &&
               changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
                   .Any(x => x.Type is PlugIn.Types.ControlElectronics.ControlElectronicsGroupType);
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet is null)
        {
            return;
        }

        var createdCeGroups = changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
            .Where(x => x.Type is PlugIn.Types.ControlElectronics.ControlElectronicsGroupType);

        foreach (var createdCeGroup in createdCeGroups)
        {
            var hasCpu = createdCeGroup.GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection).Any();
            // This only tests whether the property exists, so a present but empty order number
            // still counts.
            var hasCpuOrderNumber = createdCeGroup.GetProperty("CpuOrderNumber") != null;

            // Only a stale order number left without a CPU connection starts the unassignment.
            // Groups with a CPU, or with no order number, are left alone.
            if (!hasCpu && hasCpuOrderNumber)
            {
                project.ControlElectronics.UnassignCpuFromMotionControlInRule(graph, createdCeGroup.Id);
            }
        }
    }
}
