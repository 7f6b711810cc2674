/*
 * Handles a CopyOriginalMotorModuleChange by looking up the source axis in the project and finding
 * the line module it is assigned to. It then asks that line module for the source axis's original
 * motor module within the change's graph, and restores that module onto the target axis through
 * OriginalMotorModuleHelper.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Types.GraphChangeHandlers;

public sealed class CopyOriginalMotorModuleChanges : IGraphChangeHandler<CopyOriginalMotorModuleChange>
{
    private readonly IProject _project;
    private readonly INameService _nameService;

    public CopyOriginalMotorModuleChanges(IProject project, INameService nameService)
    {
        _project = project;
        _nameService = nameService;
    }

    public void Handle(CopyOriginalMotorModuleChange graphChange)
    {
        IAxis originalMotorModuleParentAxis = _project.GetAxis(graphChange.OriginalMotorModuleParentAxisId);
        // An axis without original motor module info has nothing to copy, so the change is
        // ignored.
        if (originalMotorModuleParentAxis.GetOriginalMotorModuleInfo() is null)
        {
            return;
        }

        var lineModuleId = originalMotorModuleParentAxis.GetAssignedLineModuleId();
        if (string.IsNullOrWhiteSpace(lineModuleId))
        {
            return;
        }

        // The DC link is found by the line module id, and the line module is then taken from that
        // DC link.
        IReadOnlyLineModule lineModule = _project.GetDCLinkByDevice(lineModuleId).GetLineModuleById(lineModuleId);
        var neededMotorModule = lineModule.GetOriginalMotorModule(graphChange.Graph, originalMotorModuleParentAxis.Id);

        OriginalMotorModuleHelper.RestoreMotorModule(graphChange.Graph, _nameService, neededMotorModule, graphChange.TargetAxisId);
    }
}
