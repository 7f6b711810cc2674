/*
 * Builds CPU validation data, meaning the CNC software and the assigned CPU order number, either
 * from a control-electronics id or from an axis. From an axis, the code walks axis, then control
 * unit, then control-electronics group, then CPU, and looks up the CNC software for that CPU.
 */
using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public class CpuValidationDataFactory(IReadOnlyProject project) : ICpuValidationDataFactory
{
    private readonly IReadOnlyProject _project = project;

    /// <summary>
    /// The id passed in is used as a control-electronics id. A null or empty id gives null; any
    /// other id is resolved without null checks.
    /// </summary>
    public CpuValidationData? Create(string parentId)
    {
        if (string.IsNullOrEmpty(parentId))
        {
            return default;
        }

        var controlElectronics = _project.ControlElectronics.GetControlElectronics(parentId);
        var cpuId = controlElectronics.GetAssignedCPUId();
        var result = new CpuValidationData
        {
            CncSoftware = _project.ControlElectronics.GetCncSoftware(cpuId),
            CpuOrderNumber = controlElectronics.GetAssignedCPUOrderNumber()
        };

        return result;
    }
    
    public CpuValidationData? CreateFromAxis(string axisId)
    {
        // Every step is null-conditional, so a broken link anywhere in the chain leaves the later
        // values null. A data object is still returned, with null fields.
        var axis = _project.GetAxis(axisId);
        var cuId = axis?.GetAssignedControlUnitId();
        // When the axis has no control unit, cuId is null and Equals(null) matches no unit.
        var cu = _project.ControlElectronics.GetControlUnits().FirstOrDefault(x => x.Id.Equals(cuId));
        var cev = _project.ControlElectronics.GetControlElectronicsGroups()
            .FirstOrDefault(x => x.Id.Equals(cu?.ParentId));
        var cpuId = cev?.GetAssignedCPUId();
        var cpuNr = cev?.GetAssignedCPUOrderNumber();
        var cncSoftware = _project.ControlElectronics.GetCncSoftware(cpuId);

        return new CpuValidationData { CncSoftware = cncSoftware, CpuOrderNumber = cpuNr };
    }
}
