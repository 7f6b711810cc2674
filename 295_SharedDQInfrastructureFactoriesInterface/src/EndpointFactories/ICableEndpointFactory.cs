using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

/// <summary>
/// Builds the DRIVE-CLiQ endpoints of the cables of an axis.
/// </summary>
public interface ICableEndpointFactory : IDriveCliqEndpointFactory
{
}
