using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MechanicalSystems.VS_CalculateRadialForce;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface IVS_CalculateRadialForce : IServiceBase<CalculateRadialForceInput, CalculateRadialForceResult>
{
}
