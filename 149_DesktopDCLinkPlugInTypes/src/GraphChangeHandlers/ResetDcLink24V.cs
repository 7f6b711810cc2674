using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Linq;
using SerializationHelperCommons = Desktop.Common.Infrastructure.Commons.SerializationHelper.SerializationHelperCommons;
using IReadOnlyAccessor = Cyravex.Plugin.IReadOnlyAccessor;
using LogicalConnectionGuids = Shared.Common.Infrastructure.Commons.LogicalConnectionGuids;
using LoadDistributionChanged = Shared.Plugin.GraphChanges.LoadDistributionChanged;
using ILogicalConnection = Cyravex.Plugin.ILogicalConnection;
using IReadOnlyLogicalConnectable = Cyravex.Plugin.IReadOnlyLogicalConnectable;
using IReadOnlyExtensibleGroup = Cyravex.Plugin.IReadOnlyExtensibleGroup;
using IGraph = Cyravex.Plugin.IGraph;
using GraphChangeBase = Shared.Plugin.Mediator.GraphChangeBase;
using DmmConnectionCreatedOrRemoved = Shared.Plugin.GraphChanges.DmmConnectionCreatedOrRemoved;
using CapacitorModuleCreatedOrRemoved = Shared.Plugin.GraphChanges.CapacitorModuleCreatedOrRemoved;
using IReadOnlyProject = Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject;
using DcLinkArrangementReset = Shared.Plugin.GraphChanges.DcLinkArrangementReset;
using TypeOfConstructionExtension = Shared.Common.DomainModel.Commons.Enums.TypeOfConstructionExtension;
using ConsumerGroup = Shared.DCLink.DomainModel.DcLink24V.ConsumerGroup;
using IReadOnlyControlSupplyModuleGroup = Shared.DCLink.Infrastructure.Adapter.Interfaces.IReadOnlyControlSupplyModuleGroup;
using IReadOnlyControlSupplyModule = Shared.DCLink.Infrastructure.Adapter.Interfaces.IReadOnlyControlSupplyModule;

namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

/// <summary>
/// Sets the reset flag in the graph for the DC link 24V group, if the 24V terminals are modified. This flag is stored in the graph property "Is24VResetNecessary".
/// </summary>
public sealed class ResetDcLink24V : IGraphChangeHandler<LoadDistributionChanged>, IGraphChangeHandler<DmmConnectionCreatedOrRemoved>,
    IGraphChangeHandler<CapacitorModuleCreatedOrRemoved>, IGraphChangeHandler<DcLinkArrangementReset>
{
    private readonly IReadOnlyProject _project;

    public ResetDcLink24V(IReadOnlyProject project)
    {
        _project = project;
    }

    /// <inheritdoc />
    public void Handle(LoadDistributionChanged graphChange)
    {
        if (graphChange == null)
        {
            return;
        }

        // The DC link is taken from the first DC link axis connection of the changed axis; an axis
        // with no such connection leaves the flag untouched.
        var dcLink = graphChange.Axis.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
            .FirstOrDefault()?.Source as IReadOnlyExtensibleGroup;

        if (dcLink == null)
        {
            return;
        }

        // DC links whose first line module is a combi device are skipped, so their 24V layout
        // never gets the reset flag from this change.
        if (HasCombiLineModule(dcLink.Id))
        {
            return;
        }

        // The flag is only ever set to true here; clearing it is left to whoever performs the
        // recalculation.
        if (ShouldSetResetFlag(dcLink.Id))
        {
            SetResetFlag(dcLink, graphChange.Graph);
        }
    }

    /// <inheritdoc />
    public void Handle(DmmConnectionCreatedOrRemoved graphChange)
    {
        // Unlike the other handlers there is no null check on the change, so a null change or
        // motor module throws here instead of returning.
        var dcLink = graphChange.MotorModule.GetGroup().GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
            .FirstOrDefault()?.Source as IReadOnlyExtensibleGroup;

        if (dcLink == null)
        {
            return;
        }

        if (HasCombiLineModule(dcLink.Id))
        {
            return;
        }

        if (ShouldSetResetFlag(dcLink.Id))
        {
            SetResetFlag(dcLink, graphChange.Graph);
        }
    }

    /// <inheritdoc />
    public void Handle(CapacitorModuleCreatedOrRemoved graphChange)
    {
        if (graphChange == null || graphChange.DcLink == null)
        {
            return;
        }

        if (HasCombiLineModule(graphChange.DcLink.Id))
        {
            return;
        }

        if (ShouldSetResetFlag(graphChange.DcLink.Id))
        {
            SetResetFlag(graphChange.DcLink, graphChange.Graph);
        }
    }

    /// <summary>
    /// Looks only at the first line module of the DC link; a DC link without line modules counts as
    /// not combi.
    /// </summary>
    private bool HasCombiLineModule(string dcLinkId)
    {
        IReadOnlyLineModule? lineModule = _project.GetDCLinkById(dcLinkId).GetLineModules().FirstOrDefault();
        if (lineModule == null)
        {
            return false;
        }

        return lineModule.GetTypeOfConstruction().IsCombi();
    }

    /// <inheritdoc />
    public void Handle(DcLinkArrangementReset graphChange)
    {
        // No combi check here, so an arrangement reset flags the DC link even when it holds a
        // combi line module.
        if (ShouldSetResetFlag(graphChange.DcLink.Id))
        {
            SetResetFlag(graphChange.DcLink, graphChange.Graph);
        }
    }

    /// <summary>
    /// Check if the reset flag should be set in the graph for the DC link 24V group.
    /// </summary>
    /// <param name="dcLinkId">The correlating dc link.</param>
    /// <returns><c>true</c> if a reset is needed, otherwise <c>false</c>.</returns>
    private bool ShouldSetResetFlag(string dcLinkId)
    {
        // The flag is needed when the DC link has any 24V consumer group, or when any control
        // supply module has a consumer group with more than one consumer.
        var dcLinkAdapter = _project.GetDCLinkById(dcLinkId);

        // different connectors with a 24V load AND more then one consumed joints on an xD will result in a recalulation for admissible current needed.
        var resetNecessary = dcLinkAdapter.Get24VConsumerGroups().Any();
        IReadOnlyControlSupplyModuleGroup? csmGroup = dcLinkAdapter.GetControlSupplyModuleGroup();
        // Non-short-circuit OR, so the CSM groups are always evaluated; a missing CSM group counts
        // as false through the null-coalescing fallback.
        resetNecessary = resetNecessary |
                         (csmGroup?.GetControlSupplyModules().Select((IReadOnlyControlSupplyModule csmAdapter) => csmAdapter.Get24VConsumerGroup())
                             .Any((ConsumerGroup group) => group.ConsumerIds.Length > 1) ?? false);
        return resetNecessary;
    }

    /// <summary>
    /// Sets the value to reset 24V consumption of the dc link in the graph.
    /// </summary>
    /// <param name="dcLink">Correlating dc link group.</param>
    /// <param name="graph">Correlating Graph Object</param>
    private static void SetResetFlag(IReadOnlyExtensibleGroup dcLink, IGraph graph)
    {
        // Writes through the graph writer, so the flag lands in the graph change rather than in
        // the read-only project adapter.
        SerializationHelperCommons.StoreBool(graph.GetWriter(dcLink), "Is24VResetNecessary", true);
    }
}
