/*
 * When axes are moved under a multi-axis group, each listed axis is removed from the motion
 * control network inside the change's graph transaction, one call per id; an empty list does
 * nothing.
 */
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.GraphChangeHandlers;

public sealed class RemoveAxesFromMotionControl : IGraphChangeHandler<AxesMovedUnderMultiAxis>
{
    private IProject _project;

    public RemoveAxesFromMotionControl(IProject project)
    {
        _project = project;
    }

    public void Handle(AxesMovedUnderMultiAxis graphChange)
    {
        foreach (var axisId in graphChange.AxisIds)
        {
            _project.ControlElectronics.RemoveAxisFromMotionControlNetworkInTransaction(graphChange.Graph, axisId);
        }
    }
}
