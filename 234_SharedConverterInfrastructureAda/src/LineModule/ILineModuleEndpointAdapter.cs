using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;

/// <summary>
/// Gives the DRIVE-CLiQ endpoints of a line (GetEndpoints(accessorId)).
/// </summary>
public interface ILineModuleEndpointAdapter : IDriveCliqEndpointAdapter
{
}
