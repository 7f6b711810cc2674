using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

/// <summary>
/// Builds the DRIVE-CLiQ endpoints of a motor.
/// </summary>
public interface IMotorEndpointFactory : IDriveCliqEndpointFactory
{
}
