using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetDriveCliqProviders : IServiceBase<GetDriveCliqProvidersInput, GetDriveCliqProvidersResult>
{
}
