using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_CalculateGeneralInertia : IServiceBase<CalculateGeneralInertiaInput, CalculateGeneralInertiaResult>
{
}
