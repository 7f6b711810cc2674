using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetDriveCliqAccessoryOptions : IServiceBase<GetDriveCliqAccessoryOptionsInput, GetDriveCliqAccessoryOptionsResult>
{
}
