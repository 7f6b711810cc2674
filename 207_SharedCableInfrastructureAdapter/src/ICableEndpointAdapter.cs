using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.Cable.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Gives the DRIVE-CLiQ endpoints of the cables of an axis (GetEndpoints(accessorId)).
/// </summary>
public interface ICableEndpointAdapter : IDriveCliqEndpointAdapter
{
}
