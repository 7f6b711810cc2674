using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Reads the DRIVE-CLiQ endpoints of the terminal modules of a control unit.
/// </summary>
public interface ITerminalModuleEndpointAdapter : IDriveCliqEndpointAdapter
{
}
