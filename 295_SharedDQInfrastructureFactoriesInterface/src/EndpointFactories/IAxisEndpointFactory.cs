using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

/// <summary>
/// Builds the DRIVE-CLiQ endpoints of an axis: its motor module, converter, motor and cables, each tagged with the axis data.
/// </summary>
public interface IAxisEndpointFactory : IDriveCliqEndpointFactory
{
}
