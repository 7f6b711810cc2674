namespace Shared.Motor.DomainServices.OverloadCalculations;

/// <summary>
/// Presents the interface for the overload calculator factory.
/// </summary>
public interface IMotorOverloadCalculatorFactory
{
    /// <summary>
    /// Creates the overload calculator.
    /// </summary>
    /// <returns>An instance of an implementation of @see IMotorOverloadCalculator.</returns>
    IMotorOverloadCalculator CreateOverloadCalculator();
}
