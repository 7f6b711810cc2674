/*
 * Creates the cable-aware calculator only for an extra low voltage brushless motor without an
 * integrated converter, and only when both cable length and resistance are known. In every other
 * case it returns the empty calculator, which reports zero.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;
public class SpeedUtilizationCalculatorFactory :ISpeedUtilizationCalculatorFactory
{
    public ISpeedUtilizationCalculator CreateCalculator(
        MotorSolution motorSolution,
        MotorTechnology motorTechnology,
        bool isConverterIntegrated,
        double terminalVoltage,
        double maxSpeed,
        IMotorCurveDataContent motorCurveData,
        IPowerCableData4SpeedUtilization powerCableData)
    {
        var lengthInDimSpec = powerCableData.GetCableLength();
        // This value is handed to the calculator as its resistance per meter.
        var resistanceDefault = powerCableData.GetCableResistance();
        if (motorSolution == MotorSolution.ExtraLowVoltageBrushless
            && lengthInDimSpec.HasValue
            && resistanceDefault.HasValue
            && !isConverterIntegrated)
        {
            return new SpeedUtilizationCalculator(
                lengthInDimSpec.Value,
                resistanceDefault.Value,
                terminalVoltage,
                motorCurveData,
                motorTechnology,
                maxSpeed);
        }

        return new EmptySpeedUtilizationCalculator();
    }
}
