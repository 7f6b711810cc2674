namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;

/// <summary>
/// Defines a provider to calculate the voltage limit entry speed
/// </summary>
public interface IVoltageLimitProvider
{
    /// <summary>
    /// Gets the voltage limit entry speed.
    /// </summary>
    /// <param name="torque">The torque.</param>
    /// <param name="iq">The current</param>
    /// <returns>voltageLimitEntrySpeed</returns>
    double? GetVoltageLimitEntrySpeed(double torque, double iq);
}
