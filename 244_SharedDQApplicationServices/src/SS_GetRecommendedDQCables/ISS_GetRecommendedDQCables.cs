using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetRecommendedDQCables : IServiceBase<GetRecommendedDQCablesInput, GetRecommendedDQCablesResult>
{
}
