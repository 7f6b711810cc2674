/*
 * Builds the DriveCliq-facing data for one axis and returns null for an unknown axis. Motor
 * presence, connected axis, combi slot and highest safety category come from the project. Control
 * mode, performance level and sampling time come from the axis's connection to its assigned
 * control unit.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories;

public sealed class AxisDataForEndpointFactory(
    IReadOnlyProject project,
    ICuDataForAxisFactory cuDataForAxisFactory) : IAxisDataForEndpointFactory
{
    private readonly IReadOnlyProject _project = project;
    private readonly ICuDataForAxisFactory _cuDataForAxisFactory = cuDataForAxisFactory;

    public AxisForDriveCliq GetAxisDataForEndpoint(string axisId)
    {
        IReadOnlyAxis axis = _project.GetAxis(axisId);

        if (axis is null)
            return null;

        IReadOnlyPortfolioSettings portfolioSettings = axis.GetPortfolioSettings();

        bool hasMotor = axis.IsMotorSelected();
        // Resolved through the project for every axis; no motor-module check is made first.
        string connectedAxisId = _project.GetConnectedAxisId(axis);

        // Only the highest safety category of these functions ends up in the result.
        SafetyFunctions safetyFunctions = portfolioSettings.GetSafetyFunctions();

        string controlUnitId = axis.GetAssignedControlUnitId();
        // Keyed by control unit id and axis id. The result may be null, which the fallbacks below
        // cover.
        CuAxisConnectionProperties properties = _cuDataForAxisFactory.GetPropertiesFromAxisConnection(controlUnitId, axisId);

        // The fallbacks are ControlMode.None, performance level -1 cast to the enum, and a
        // sampling time of NaN. Consumers must treat these as meaning no data.
        var result = new AxisForDriveCliq
        {
            Id = axis.Id,
            Name = axis.Name,
            ConnectedAxisId = connectedAxisId,
            ControlMode = properties?.ControlMode ?? ControlMode.None,
            PerformanceLevel = (PerformanceLevel)((int?)properties?.Performance.Level ?? -1),
            SamplingTime = properties?.SamplingTime ?? double.NaN,
            SafetyCategory = safetyFunctions.GetHighestSafetyCategory(),
            HasMotor = hasMotor,
            CombiSlotType = axis.GetCombiSlotType()
        };

        return result;
    }
}
