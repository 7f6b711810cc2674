using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetDriveCliqCableByConfig : IServiceBase<GetDriveCliqCableByConfigInput, GetDriveCliqCableByConfigResult>
{
}
