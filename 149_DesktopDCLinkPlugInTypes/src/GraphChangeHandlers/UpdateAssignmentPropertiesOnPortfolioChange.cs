using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Linq;

namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

/// <summary>
/// A graph change handler that updates the assignment properties of a DC link (consumer) based on changes to the portfolio (supplier), for example: changes in the supply voltage of an axis get stored in the dc link.
/// </summary>
public sealed class UpdateAssignmentPropertiesOnPortfolioChange : IGraphChangeHandler<DcLinkRelevantPortfolioChange>
{
    private readonly IReadOnlyProject _project;
    private readonly IAxisDataForDcLinkAssignmentFactory _axisDataFactory;

    /// <inheritdoc />
    public UpdateAssignmentPropertiesOnPortfolioChange(IReadOnlyProject project, IAxisDataForDcLinkAssignmentFactory axisDataFactory)
    {
        _project = project;
        _axisDataFactory = axisDataFactory;
    }

    /// <inheritdoc />
    public void Handle(DcLinkRelevantPortfolioChange graphChange)
    {
        // A null change is ignored rather than thrown, unlike the component change handler.
        if (graphChange == null)
        {
            return;
        }

        var assignmentData = GetNewAssignmentData(graphChange);
        if (assignmentData == null)
        {
            return;
        }

        var dcLink = graphChange.Graph.GetExtensibleGroup(graphChange.DcLinkId);
        var propertyContainer = CreatePropertyContainer(assignmentData);
        DCLinkGraphHelper.SetAssignmentProperties(dcLink, propertyContainer);
    }

    private AxisDataForDcLinkAssignment? GetNewAssignmentData(DcLinkRelevantPortfolioChange change)
    {
        var dcLink = _project.GetDCLinkById(change.DcLinkId);
        if (dcLink == null)
        {
            return null;
        }

        // Although the diagram currently only supports one axis per dc link, this handles if an axis has been assigned in the dc link,
        // but not in the project yet,i.e. during project migration
        var assignmentData = change.Data.IntersectBy(dcLink.GetAssignedAxes(), d => d.Key).ToArray();

        // No overlap between the changed data and the assigned axes means the DC link's properties
        // are left unchanged.
        if (assignmentData.Length == 0)
        {
            return null;
        }

        // In the future, if multiple axes per dc link are supported, we have to combine the data of the axes here!
        return _axisDataFactory.Create(assignmentData[0].Key, assignmentData[0].Value);
    }

    private static AxisPropertyContainer CreatePropertyContainer(AxisDataForDcLinkAssignment axisData)
    {
        // Although the engine says otherwise, we also need the portfolio properties here,
        // e.g. for the dc link voltage comparison
        return new AxisPropertyContainer(
            null,
            axisData.SupplySystem,
            null,
            0,
            axisData.DcLinkVoltage,
            axisData.MinSupplyVoltage,
            axisData.CalculatedMinUndervoltage,
            axisData.ShortTermFluctoationEnabled,
            axisData.AxisDriveType,
            axisData.ProductCertificates,
            axisData.AmbientConditions,
            axisData.LineModule,
            null,
            TypeOfConstruction.Unknown);
    }
}
