using Shared.Common.ApplicationServices.Commons;

namespace Shared.Common.ApplicationServices.General.SS_GetImageId;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetImageId : IServiceBase<GetImageIdInput, GetImageIdResult>
{
}
