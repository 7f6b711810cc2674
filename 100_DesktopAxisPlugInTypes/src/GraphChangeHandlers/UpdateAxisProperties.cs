/*
 * Keeps an axis's stored type and control mode in line with graph changes. The handlers react to
 * the axis joining a motion control network, moving to another control unit, having its type
 * changed elsewhere, or getting a new control mode. Each one first finds the axis in the project
 * and does nothing if it is missing. Writes go through the axis's transaction-aware setters on the
 * graph carried by the change.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.GraphChangeHandlers;

public sealed class UpdateAxisProperties(
    IProject project) :
    IGraphChangeHandler<AxisAddedToMotionControlNetwork>,
    IGraphChangeHandler<AxisReassignedToControlUnit>,
    IGraphChangeHandler<AxisTypeChanged>,
    IGraphChangeHandler<AxisControlModeChanged>
{
    private readonly IProject _project = project;

    #region IGraphChangeHandler Members

    /// <inheritdoc />
    public void Handle(AxisAddedToMotionControlNetwork graphChange)
    {
        ArgumentNullException.ThrowIfNull(graphChange);
        ArgumentNullException.ThrowIfNull(graphChange.Graph);
        ArgumentNullException.ThrowIfNull(graphChange.SupportedAxisTypes);

        var axis = _project.GetAxis(graphChange.AxisId);
        if (axis == null)
        {
            return;
        }

        var axisType = axis.GetAxisType();
        if (!axisType.HasValue)
        {
            return;
        }

        // With no supported types left, the axis type is removed rather than replaced.
        if (graphChange.SupportedAxisTypes.Count == 0)
        {
            axis.RemoveAxisTypeInTransaction(graphChange.Graph);
            return;
        }

        // Replacement happens only when the current type is not supported. Example: supported
        // types [A, B] with current C sets A, the first entry, while current B is left unchanged.
        if (!graphChange.SupportedAxisTypes.Contains(axisType.Value))
        {
            var defaultAxisType = graphChange.SupportedAxisTypes[0];
            axis.SetAxisTypeInTransaction(graphChange.Graph, defaultAxisType);
        }
    }

    /// <inheritdoc />
    public void Handle(AxisReassignedToControlUnit graphChange)
    {
        ArgumentNullException.ThrowIfNull(graphChange);
        ArgumentNullException.ThrowIfNull(graphChange.Graph);
        ArgumentNullException.ThrowIfNull(graphChange.SupportedAxisTypes);

        var axis = _project.GetAxis(graphChange.AxisId);
        if (axis == null)
        {
            return;
        }

        // A missing axis type is compared as the enum's default value. The axis is then updated
        // only if that default is not in the supported list.
        var axisType = axis.GetAxisType() ?? default;

        if (!graphChange.SupportedAxisTypes.Contains(axisType))
        {
            // With an empty supported list, FirstOrDefault gives the enum default, so the axis is
            // set to that value instead of having its type removed.
            axis.SetAxisTypeInTransaction(graphChange.Graph, graphChange.SupportedAxisTypes.FirstOrDefault());
        }
    }

    public void Handle(AxisTypeChanged graphChange)
    {
        ArgumentNullException.ThrowIfNull(graphChange);
        ArgumentNullException.ThrowIfNull(graphChange.Graph);
        ArgumentNullException.ThrowIfNull(graphChange.ChangeSource);

        // if the change originates from the axis itself no changes are needed
        if (graphChange.ChangeSource is IReadOnlyAxis)
        {
            return;
        }

        var axis = _project.GetAxis(graphChange.AxisId);
        if (axis == null)
        {
            return;
        }

        axis.SetAxisTypeInTransaction(graphChange.Graph, graphChange.NewAxisType);
    }

    public void Handle(AxisControlModeChanged graphChange)
    {
        ArgumentNullException.ThrowIfNull(graphChange);
        ArgumentNullException.ThrowIfNull(graphChange.Graph);

        var axis = _project.GetAxis(graphChange.AxisId);
        if (axis == null)
        {
            return;
        }

        // Both the project axis and its graph group must exist. The control mode is written onto
        // the group.
        var group = graphChange.Graph.GetGroup(graphChange.AxisId);
        if (group == null)
        {
            return;
        }

        axis.SetSelectedControlModeWithinTransaction(group, graphChange.NewControlMode);
    }

    #endregion
}
