using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_CalculateObjectData : IServiceBase<CalculateObjectDataInput, CalculateObjectDataResult>
{
}
