namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Defines the interface of a class which can provide the coolant temperature.
/// </summary>
public interface ICoolantTemperatureProvider
{
    /// <summary>
    /// Gets the coolant temperature.
    /// </summary>
    /// <returns>Coolant temperature.</returns>
    double GetCoolantTemperature();
}
