using Shared.Motor.DomainModel.GearedMotor.Hydra;
using HydraForSizerApi;

namespace Shared.Motor.DomainServices.Hydra;

/// <summary>
/// Defines a factory for HydraResults.
/// </summary>
public interface IHydraResultFactory
{
    /// <summary>
    /// Creates a HydraResult.
    /// </summary>
    /// <param name="calcUtilization">The IResultsHydra from which the HydraResult should be created.</param>
    /// <param name="isRadialForceAvailable">Flag if the radial force is available in the calculation</param>
    /// <returns>The hydra result.</returns>
    HydraResult Create(IResultsHydra calcUtilization, bool isRadialForceAvailable = false);
}
