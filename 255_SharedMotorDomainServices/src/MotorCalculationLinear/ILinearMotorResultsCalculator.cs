namespace Shared.Motor.DomainServices.MotorCalculationLinear;

/// <summary>
/// Interface for linear motor results calculator
/// </summary>
public interface ILinearMotorResultsCalculator
{
    /// <summary>
    /// Calculates the motor results.
    /// </summary>
    /// <param name="input">Input for calculations</param>
    /// <returns>Values for warnings, options, equipments and operational data</returns>
    CalculateLinearMotorOutput CalculateMotorResults(CalculateLinearMotorInput input);
}
