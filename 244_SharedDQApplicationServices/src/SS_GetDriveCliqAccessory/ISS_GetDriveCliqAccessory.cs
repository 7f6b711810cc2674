using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetDriveCliqAccessory : IServiceBase<GetDriveCliqAccessoryInput, GetDriveCliqAccessoryResult>
{
}
