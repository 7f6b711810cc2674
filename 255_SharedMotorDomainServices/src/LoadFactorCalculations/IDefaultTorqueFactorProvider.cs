namespace Shared.Motor.DomainServices.LoadFactorCalculations;

/// <summary>
/// Provider for default load factor torque
/// </summary>
public interface IDefaultTorqueFactorProvider
{
    /// <summary>
    /// Gets the default torque factor for a certain speed.
    /// </summary>
    /// <param name="speed">The speed.</param>
    /// <returns>default torque factor</returns>
    double GetDefaultTorqueFactorForSpeed(double speed);
}
