namespace Shared.Motor.DomainServices.ThermalUtilization;

/// <summary>
/// Defines a calculator for the thermal utilization.
/// </summary>
public interface IThermalUtilizationCalculator
{
    /// <summary>
    /// Gets the maximum value of the thermal utilization.
    /// </summary>
    /// <param name="averageSpeed">The average speed of the FFT.</param>
    /// <param name="effectiveTorque">The calculated effective torque.</param>
    /// <returns>The maximum value of the thermal utilization.</returns>
    double? GetThermalUtilization(double averageSpeed, double effectiveTorque);
}
