using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;

/// <summary>
/// Gives the DRIVE-CLiQ endpoints of a motor (GetEndpoints(accessorId)).
/// </summary>
public interface IMotorModuleEndpointAdapter : IDriveCliqEndpointAdapter
{
}
