using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.OverloadCalculations;

/// <summary>
/// Presents the interface for the motor overload calculator.
/// </summary>
public interface IMotorOverloadCalculator
{
    /// <summary>
    /// Calculates the overload.
    /// </summary>
    /// <returns>Value indicating whether there is a problem in overload calculation.</returns>
    (ValidationResult, DimensioningResultsOverload?) CalculateOverload();
}
