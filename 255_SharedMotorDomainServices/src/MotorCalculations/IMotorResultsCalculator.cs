namespace Shared.Motor.DomainServices.MotorCalculations;

/// <summary>
/// Interface for motor results calculator
/// </summary>
public interface IMotorResultsCalculator
{
    /// <summary>
    /// Calculates the motor results.
    /// </summary>
    /// <param name="input">Input for calculations.</param>
    /// <returns>Values for warnings, options, equipments and operational data</returns>
    CalculateMotorOutput CalculateMotorResults(CalculateMotorInput input);
}
