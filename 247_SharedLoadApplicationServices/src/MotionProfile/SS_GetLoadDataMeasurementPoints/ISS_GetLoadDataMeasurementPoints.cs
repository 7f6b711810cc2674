using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataMeasurementPoints;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetLoadDataMeasurementPoints : IServiceBase<GetLoadDataMeasurementPointsInput, GetLoadDataMeasurementPointsResult>
{
}
