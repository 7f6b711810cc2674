using Shared.Common.DomainModel;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface IRadialForceCalculator :
    ICloneable<IRadialForceCalculator>
{
    /// <summary>
    /// Calculates the radial force for mechanics and adjustable according to the DIN.
    /// In the case of a linear drive, force of zero is returned.
    /// </summary>
    /// <returns>Radial force in N. Null if the radial force could not be calculated (e.g. if no motor is selected).</returns>
    double? Calculate();
}
