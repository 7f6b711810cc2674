using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface IVS_ValidateElectricalBrakingRampData : IServiceBase<ValidateElectricalBrakingRampDataInput, ValidateElectricalBrakingRampDataResult>
{
}
