using Shared.Common.DomainModel.Commons.DriveCliq.Dto;

namespace Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

/// <summary>
/// Builds the axis description attached to DRIVE-CLiQ endpoints (null for an unknown axis).
/// </summary>
public interface IAxisDataForEndpointFactory
{
    AxisForDriveCliq GetAxisDataForEndpoint(string axisId);
}
