using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Reads the DRIVE-CLiQ endpoints of the motor of a device.
/// </summary>
public interface IMotorEndpointAdapter : IDriveCliqEndpointAdapter
{
}
