using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;

/// <summary>
/// Defines a calculator for the speed utilization.
/// </summary>
public interface ISpeedUtilizationCalculator
{
    /// <summary>
    /// Gets the cable resistance.
    /// </summary>
    /// <returns>Cable resistance.</returns>
    double GetCableResistance();

    /// <summary>
    /// Gets the speed utilization.
    /// </summary>
    /// <param name="currentCalculator">The current calculator.</param>
    /// <param name="loadsOnMotor">The loads on motor.</param>
    /// <returns>Speed utilization.</returns>
    double? GetSpeedUtilization(
        ICurrentCalculatorForOneSegment? currentCalculator,
        AllLoadsAtStage loadsOnMotor);
}
