using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_ValidateRadialForce : IServiceBase<ValidateRadialForceInput, ValidateRadialForceResult>
{
}
