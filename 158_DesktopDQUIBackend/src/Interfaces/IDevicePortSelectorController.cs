using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.DriveCliq;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
/// Defines required methods and properties for DeviceManualController mediator pattern.
/// </summary>
public interface IDevicePortSelectorController : IController
{
    /// <summary>
    /// Gets the available endpoints and ports with which a connection between 2 device manually components can be established.
    /// </summary>
    IEnumerable<DriveCliqEndpoint> AvailableEndpointsAndPorts { get; }

    /// <summary>
    /// Get filtered module ends full endpoint across motor end for valid connections.
    /// </summary>
    /// <param name="motorEndId">MotorEndId as Id for validity check <see cref="DriveCliqConnection.IsValid"/> method.</param>
    /// <returns>Filtered module ends for valid connections.</returns>
    public IEnumerable<DriveCliqEndpoint> GetFilteredModuleEndsForMotorEnd(string? motorEndId);

    /// <summary>
    /// Get filtered motor ends full endpoint across module end for valid connections.
    /// </summary>
    /// <param name="moduleEndId">ModuleEndId as Id for validity check <see cref="DriveCliqConnection.IsValid"/> method.</param>
    /// <returns>Filtered motor ends for valid connections.</returns>
    public IEnumerable<DriveCliqEndpoint> GetFilteredMotorEndsForModuleEnd(string? moduleEndId);
}
