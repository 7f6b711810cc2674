using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataOnMotorOutputDetails;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetLoadDataOnMotorOutputDetails : IServiceBase<GetLoadDataOnMotorOutputDetailsInput, GetLoadDataOnMotorOutputDetailsResult>
{
}
