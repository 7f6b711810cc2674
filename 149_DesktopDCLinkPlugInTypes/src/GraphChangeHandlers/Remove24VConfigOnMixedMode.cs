/*
 * Clears a DC link's terminal adapter configuration when a line module or motor module changes its
 * base type so that the DC link would mix constructions. A change counts only when the old and new
 * types are not both chassis and not both booksize. The configuration is then removed only if the
 * new type differs from the construction of the project DC link's first line module, or from that
 * of any assigned axis.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces;


namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

[SuppressMessage("Major Bug", "S3240", Justification = "Handler caused by usecase! No methods depending on this class!")]
public sealed class Remove24VConfigOnMixedMode(IReadOnlyProject project)
    : IGraphChangeHandler<LineModuleBaseTypeChanged>,
        IGraphChangeHandler<MotorModuleBaseTypeChanged>
{
    public void Handle(LineModuleBaseTypeChanged graphChange)
    {
        if (IsChassisBooksizeChange(graphChange.OldTypeOfConstruction, graphChange.NewLineModule.TypeOfConstruction))
        {
            if (IsTypeOfConstructionSameAsOtherDcLinkElements(graphChange.DcLink.Id, graphChange.NewLineModule.TypeOfConstruction) is false)
            {
                RemoveDcLink24VConfiguration(graphChange.Graph, graphChange.DcLink.Id);
            }
        }
    }

    public void Handle(MotorModuleBaseTypeChanged graphChange)
    {
        if (IsChassisBooksizeChange(graphChange.OldTypeOfConstruction, graphChange.NewMotorModule.TypeOfConstruction.GetValueOrDefault()))
        {
            if (IsTypeOfConstructionSameAsOtherDcLinkElements(graphChange.DcLinkId, graphChange.NewMotorModule.TypeOfConstruction) is false)
            {
                RemoveDcLink24VConfiguration(graphChange.Graph, graphChange.DcLinkId);
            }
        }
    }

    /// <summary>
    /// Returns true for every pair except chassis to chassis and booksize to booksize. For example,
    /// booksize to chassis gives true, and combi to combi also gives true, because neither early
    /// exit matches.
    /// </summary>
    private static bool IsChassisBooksizeChange(TypeOfConstruction oldTypeOfConstruction, TypeOfConstruction newTypeOfConstruction)
    {
        if (oldTypeOfConstruction.IsChassis() && newTypeOfConstruction.IsChassis()) return false;
        if (oldTypeOfConstruction.IsBooksize() && newTypeOfConstruction.IsBooksize()) return false;

        return true;
    }

    /// <summary>
    /// With no line module and no assigned axes, the sequence is empty and All returns true, so
    /// nothing is removed. A null typeOfConstruction matches no element, so any non-empty sequence
    /// yields false.
    /// </summary>
    private bool IsTypeOfConstructionSameAsOtherDcLinkElements(string dcLinkId, TypeOfConstruction? typeOfConstruction)
    {
        IReadOnlyDCLink readOnlyDcLink = project.GetDCLinkById(dcLinkId);
        var lineModuleConstruction = readOnlyDcLink.GetLineModules().FirstOrDefault()?.GetTypeOfConstruction();
        var axesConstructions = readOnlyDcLink.GetAssignedAxesConstructions();

        if (lineModuleConstruction != null)
        {
            axesConstructions = axesConstructions.Append(lineModuleConstruction.Value);
        }

        return axesConstructions.All(x => x == typeOfConstruction);
    }

    /// <summary>
    /// Works on the writable group from the graph, looked up by the same DC link id that was read
    /// from the project.
    /// </summary>
    private static void RemoveDcLink24VConfiguration(IGraph graph, string dcLinkId)
    {
        IExtensibleGroup dcLink = graph.GetExtensibleGroup(dcLinkId);
        dcLink.RemoveAllTerminalAdapterConfigurations();
    }
}
