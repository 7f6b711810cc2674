/*
 * Contract for choosing a speed utilization calculator from the motor solution and technology,
 * converter integration, terminal voltage, maximum speed, motor curve data and power cable data.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;

public interface ISpeedUtilizationCalculatorFactory
{
    ISpeedUtilizationCalculator CreateCalculator(
        MotorSolution motorSolution,
        MotorTechnology motorTechnology,
        bool isConverterIntegrated,
        double terminalVoltage,
        double maxSpeed,
        IMotorCurveDataContent motorCurveData,
        IPowerCableData4SpeedUtilization powerCableData);
}
