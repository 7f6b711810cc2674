namespace Shared.Motor.DomainServices.LoadFactorCalculations;

/// <summary>
/// Provider for default load factor speed
/// </summary>
public interface IDefaultSpeedFactorProvider
{
    /// <summary>
    /// Gets the default speed factor.
    /// </summary>
    /// <returns>defaultSpeedFactor</returns>
    double GetDefaultSpeedFactor();
}
