using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;

/// <summary>
/// Defines a factory for the speed utilization calculators.
/// </summary>
public interface ISpeedUtilizationCalculatorFactory
{
    /// <summary>
    /// Creates the calculator.
    /// </summary>
    /// <param name="motorSolution">The motor solution.</param>
    /// <param name="motorTechnology">Motor technology</param>
    /// <param name="isConverterIntegrated">Flag if the converter is integrated.</param>
    /// <param name="terminalVoltage">The terminal voltage of the motor.</param>
    /// <param name="maxSpeed">max speed</param>
    /// <param name="motorCurveData">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="powerCableData">All the data regarding the power cable.</param>
    /// <returns>A calculator for the speed utilization.</returns>
    ISpeedUtilizationCalculator CreateCalculator(
        MotorSolution motorSolution,
        MotorTechnology motorTechnology,
        bool isConverterIntegrated,
        double terminalVoltage,
        double maxSpeed,
        IMotorCurveDataContent? motorCurveData,
        IPowerCableData4SpeedUtilization? powerCableData);
}
