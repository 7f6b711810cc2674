using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Reads the DRIVE-CLiQ endpoints of the DRIVE-CLiQ hubs of a device.
/// </summary>
public interface IHubEndpointAdapter : IDriveCliqEndpointAdapter
{
}
