using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

/// <summary>
/// Builds the DRIVE-CLiQ endpoints of a motor module.
/// </summary>
public interface IMotorModuleEndpointFactory : IDriveCliqEndpointFactory
{
}
