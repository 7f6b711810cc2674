using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetDriveCliqCableOptions : IServiceBase<GetDriveCliqCableOptionsInput, GetDriveCliqCableOptionsResult>
{
}
