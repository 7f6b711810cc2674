namespace Shared.Motor.DomainServices.LoadFactorCalculations;

/// <summary>
/// Provider for default load factor force
/// </summary>
public interface IDefaultForceFactorProvider
{
    /// <summary>
    /// Gets the default force factor for a certain velocity
    /// </summary>
    /// <param name="velocity">velocity</param>
    /// <returns>default force factor</returns>
    double GetDefaultForceFactorForVelocity(double velocity);
}
