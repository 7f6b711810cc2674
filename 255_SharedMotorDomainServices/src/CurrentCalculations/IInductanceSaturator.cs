namespace Shared.Motor.DomainServices.CurrentCalculations;

/// <summary>
/// Defines a class which calculates the inductance for a given current
/// </summary>
public interface IInductanceSaturator
{
    /// <summary>
    /// Gets the Lq inductance saturated by the current
    /// </summary>
    /// <param name="maxCurrent">maximal current</param>
    /// <param name="current">actual current</param>
    /// <returns>saturated Lq</returns>
    double? GetSaturatedLq(double maxCurrent, double current);

    /// <summary>
    /// Gets the Ld inductance saturated by the current
    /// </summary>
    /// <param name="maxCurrent">maximal current</param>
    /// <param name="current">actual current</param>
    /// <returns>saturated Ld</returns>
    double? GetSaturatedLd(double maxCurrent, double current);
}
