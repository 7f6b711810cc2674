/*
 * Reacts to an axis type change by refreshing the function modules of the control unit the event
 * names. It acts only when the change came from an axis and the control unit exists. It then
 * resolves the axis's motion control and that motion control's CNC software. The update runs as a
 * transaction on the event's graph, using the changed axis id and that software.
 */
using System;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using IProject=Shared.Project.Infrastructure.Adapter.Interfaces.IProject;

namespace Desktop.CE.PlugIn.Types.GraphChangeHandlers;

public sealed class UpdateAxisAssignmentProperties: IGraphChangeHandler<AxisTypeChanged>
{
    private readonly IProject _project;

    public UpdateAxisAssignmentProperties(
        IProject project)
    {
        _project = project;
    }
    
    public void Handle(AxisTypeChanged graphChange)
    {
        // A null event, graph or change source, or a null or empty axis id, throws here instead of
        // being ignored, unlike the 24 V handlers in this namespace.
        ArgumentNullException.ThrowIfNull(graphChange, nameof(graphChange));
        ArgumentNullException.ThrowIfNull(graphChange.Graph);
        ArgumentNullException.ThrowIfNull(graphChange.ChangeSource);
        ArgumentException.ThrowIfNullOrEmpty(graphChange.AxisId);

        if (graphChange.ChangeSource is not IReadOnlyAxis)
        {
            return;
        }

        var assignedControlUnit = _project.ControlElectronics.GetControlUnit(graphChange.ControlUnitId);
        if (assignedControlUnit == null)
        {
            return;
        }

        var assignedMotionControlId = _project.GetMotionControlFromAxis(graphChange.AxisId).MotionControlID;
        var assignedCncSoftware = _project.ControlElectronics.GetCncSoftware(assignedMotionControlId);
       
        assignedControlUnit.UpdateFunctionModulesInTransaction(graphChange.Graph, graphChange.AxisId, assignedCncSoftware);
    }
}
