/*
 * Keeps a DC link's axis assignments and assignment properties in step with graph changes. For a
 * component change it looks up the DC link in the project and, in this order, assigns the added
 * axes, unassigns the removed ones, and refreshes the assignment properties from an added
 * converter's axis. For a migrated frequency converter product it walks up from the axis group to
 * a coupled single-axis DC link and refreshes that link's properties. Every property container is
 * built in two steps: the axis data factory creates the data, then the container factory wraps it
 * for the same axis id.
 */
using System;
using System.Linq;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.Infrastructure.Factories;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.DomainModel;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

/// <summary>
/// A graph change handler that handles changes in a DC link related to component changes. Regarding the added axes we should update the assignment properties as well as
/// assign the axes to the DC link.
/// </summary>
public sealed partial class UpdateAssignmentOnComponentChange : IGraphChangeHandler<DcLinkComponentChange>, IGraphChangeHandler<FreqConvProductMigrated>
{
    private readonly IProject _project;
    private readonly IAxisPropertyContainerFactory _axisPropertyContainerFactory;
    private readonly IAxisDataForDcLinkAssignmentFactory _axisDataFactory;

    /// <inheritdoc />
    public UpdateAssignmentOnComponentChange(IProject project, IAxisPropertyContainerFactory axisPropertyContainerFactory, IAxisDataForDcLinkAssignmentFactory axisDataFactory)
    {
        _project = project;
        _axisPropertyContainerFactory = axisPropertyContainerFactory;
        _axisDataFactory = axisDataFactory;
    }

    /// <inheritdoc />
    public void Handle(DcLinkComponentChange change)
    {
        // A null change throws, but a missing graph or an empty DC link id ends the handling
        // without any change.
        ArgumentNullException.ThrowIfNull(change, nameof(change));
        if (change.Graph == null || string.IsNullOrEmpty(change.DcLinkId))
        {
            return;
        }

        // Each step fetches the DC link again and returns on its own when its list is null or
        // empty, so a change that only removes axes skips the add and converter steps.
        HandleAddedAxes(change);
        HandleRemovedAxes(change);
        HandleAddedConverter(change);
    }

    /// <inheritdoc />
    public void Handle(FreqConvProductMigrated change)
    {
        ArgumentNullException.ThrowIfNull(change, nameof(change));
        if (change.Graph == null || string.IsNullOrEmpty(change.AxisId))
        {
            return;
        }

        var converterGroup = change.Graph.GetGroup(change.AxisId)?.GetParent();
        // The axis group's parent may be a load distribution group; then one more step up reaches
        // the DC link. Only this one level is skipped, and any other parent must itself be the
        // coupled single-axis DC link.
        if (converterGroup != null && converterGroup.IsLoadDistributionGroup())
        {
            converterGroup = converterGroup.GetParent();
        }
        if (converterGroup != null && converterGroup.IsCoupledSingleAxisDcLink())
        {
            var propertyContainer = CreatePropertyContainer(change.AxisId);
            DCLinkGraphHelper.SetAssignmentProperties(converterGroup, propertyContainer);
        }
    }

    private void HandleAddedAxes(DcLinkComponentChange change)
    {
        IDCLink? dcLink = _project.GetDCLinkById(change.DcLinkId);
        if (dcLink == null || change.AddedAxes == null || !change.AddedAxes.Any())
        {
            return;
        }

        // One property container per added axis, in the order of AddedAxes.
        var propertyContainers = change.AddedAxes.Select(CreatePropertyContainer).ToArray();
        // Maps each added axis id to the project's connected axis id for that axis; duplicate ids
        // in AddedAxes make ToDictionary throw.
        var assignments = change.AddedAxes.ToDictionary(id => id, id =>
        {
            var axis = _project.GetAxis(id);
            return _project.GetConnectedAxisId(axis);
        });
        dcLink.AssignAxesInTransaction(change.Graph, propertyContainers, assignments);
    }

    private void HandleRemovedAxes(DcLinkComponentChange change)
    {
        IDCLink? dcLink = _project.GetDCLinkById(change.DcLinkId);
        if (dcLink == null || change.RemovedAxes == null || !change.RemovedAxes.Any())
        {
            return;
        }

        dcLink.UnassignAxesInTransaction(change.Graph, change.RemovedAxes);
    }

    private void HandleAddedConverter(DcLinkComponentChange change)
    {
        IDCLink? dcLink = _project.GetDCLinkById(change.DcLinkId);
        if (dcLink == null || change.AddedConverters == null || !change.AddedConverters.Any())
        {
            return;
        }

        // If required by the added converters, update the assignment properties of the DC link.
        if (ShouldUpdateAssignmentProperties(dcLink, change.AddedConverters))
        {
            // Converters with no axis in the project give null and are passed over, so only the
            // first converter with an axis counts, e.g. converters A (no axis) and B (axis X) give
            // X.
            var axisId = change.AddedConverters.Select(converterId => _project.GetAxisByDevice(converterId)?.Id)
                .FirstOrDefault(id => !string.IsNullOrEmpty(id));
            // When no added converter maps to an axis, the DC link's assignment properties stay as
            // they were.
            if (string.IsNullOrEmpty(axisId))
            {
                return;
            }

            var propertyContainer = CreatePropertyContainer(axisId);
            DCLinkGraphHelper.SetAssignmentProperties(change.Graph.GetExtensibleGroup(change.DcLinkId), propertyContainer);
        }
    }

    private AxisPropertyContainer CreatePropertyContainer(string axisId)
    {
        var axisData = _axisDataFactory.Create(axisId);
        return _axisPropertyContainerFactory.Create(axisId, axisData);
    }
}
