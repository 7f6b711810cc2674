namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;

/// <summary>
/// Interface for data for calculating the power cable influence.
/// </summary>
public interface IPowerCableData4SpeedUtilization
{
    /// <summary>
    /// Gets the cable resistance in Ohm.
    /// </summary>
    /// <returns>cable resistance in Ohm.</returns>
    double? GetCableResistance();

    /// <summary>
    /// Gets the cable length of the longest cable required for the axis system.
    /// </summary>
    /// <returns>cable length of the longest cable required for the axis system.</returns>
    double? GetCableLength();
}
