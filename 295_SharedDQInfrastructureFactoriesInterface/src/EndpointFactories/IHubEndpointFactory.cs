using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

/// <summary>
/// Builds the DRIVE-CLiQ endpoints of the DRIVE-CLiQ hubs of a device.
/// </summary>
public interface IHubEndpointFactory : IDriveCliqEndpointFactory
{
}
