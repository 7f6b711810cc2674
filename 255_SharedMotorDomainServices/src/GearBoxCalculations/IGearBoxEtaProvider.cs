using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

/// <summary>
/// Interface for a class which can provide the efficiency of a gearbox based in its output speed.
/// </summary>
public interface IGearBoxEtaProvider : ICloneable<IGearBoxEtaProvider>
{
    /// <summary>
    /// Gets the nominal Eta (may differ from interpolated Eta!)
    /// </summary>
    SZDouble NominalEta { get; }

    /// <summary>
    /// Calculates the Eta value based on the output speed.
    /// </summary>
    /// <param name="outputSpeed">The output speed.</param>
    /// <returns>The Eta value (between 0 and 1).</returns>
    double CalculateEta(double outputSpeed);
}
