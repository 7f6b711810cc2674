using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.Infrastructure.Factories;

// The part of DQDataFactory that collects the DRIVE-CLiQ connections of sensor modules external
// (missing in the first commit; GetConnectedSensorModuleExternals reads it).
public sealed partial class DQDataFactory
{
    /// <summary>
    /// The DRIVE-CLiQ connections that have a sensor module external at one end, where that sensor
    /// module belongs to one of the given axes (by its parent device or that device's axis).
    /// The topology is read from the control unit the axis is assigned to, else from the axis itself.
    /// </summary>
    private IEnumerable<DriveCliqConnection> GetConnectedSensorModuleExternalConnections(string[] axisIds)
    {
        if (axisIds == null || axisIds.Length == 0)
        {
            return [];
        }

        HashSet<string> ids = [.. axisIds.Where(id => !string.IsNullOrEmpty(id))];
        return ids.Select(GetDriveCliqAdapterOfAxis)
            .Where(adapter => adapter != null)
            .GroupBy(adapter => adapter.Id)
            .Select(group => group.First())
            .SelectMany(adapter => adapter.GetDriveCliqConnections() ?? [])
            .Where(c => c.MotorEndDevice != null && c.ModuleEndDevice != null)
            .Where(c => c.MotorEndDevice.EndpointDevice.IsSme() || c.ModuleEndDevice.EndpointDevice.IsSme())
            .Where(c => BelongsToAxes(c.MotorEndDevice.EndpointDevice.IsSme() ? c.MotorEndDevice : c.ModuleEndDevice, ids))
            .ToArray();
    }

    private IReadOnlyDriveCliqAdapter GetDriveCliqAdapterOfAxis(string axisId)
    {
        string controlUnitId = _project.GetAxis(axisId)?.GetAssignedControlUnitId();
        IReadOnlyDriveCliqAdapter adapter = string.IsNullOrEmpty(controlUnitId)
            ? null
            : _project.ControlElectronics.GetControlUnit(controlUnitId)?.DriveCliq;
        return adapter ?? _project.GetDriveCliqAdapter(axisId);
    }

    private bool BelongsToAxes(Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint sme, HashSet<string> ids)
    {
        string parentId = _project.GetParentId(sme);
        if (string.IsNullOrEmpty(parentId))
        {
            return false;
        }

        return ids.Contains(parentId) || ids.Contains(_project.GetAxisIdByDevice(parentId) ?? string.Empty);
    }
}
