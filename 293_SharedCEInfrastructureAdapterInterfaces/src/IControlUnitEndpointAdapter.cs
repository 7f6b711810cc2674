using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Reads the DRIVE-CLiQ endpoints of the control unit itself.
/// </summary>
public interface IControlUnitEndpointAdapter : IDriveCliqEndpointAdapter
{
}
