using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.GearedMotorOptimization;

/// <summary>
/// Interface for motor optimization helper class.
/// </summary>
public interface IGearedMotorOptimizer
{
    /// <summary>
    /// Applies the common criteria.
    /// </summary>
    /// <param name="motorList">The motor list.</param>
    /// <param name="selectedMotor">The selected motor.</param>
    /// <param name="dimSpecEfficiencyClass">Minimum allowed motor efficiency class</param>
    /// <returns>possible motors.</returns>
    List<MotorProductData> ApplyCommonCriteria(List<MotorProductData> motorList, MotorProductData selectedMotor, EfficiencyClass dimSpecEfficiencyClass);

    /// <summary>
    /// Gets smaller motor.
    /// </summary>
    /// <param name="possibleMotors">The possible motors.</param>
    /// <param name="selectedMotor">The selected motor.</param>
    /// <returns>Smaller motor if available.</returns>
    MotorProductData? GetSmallerMotor(List<MotorProductData> possibleMotors, MotorProductData selectedMotor);

    /// <summary>
    /// Gets cheapest bigger motor if available.
    /// </summary>
    /// <param name="possibleMotors">The possible motors.</param>
    /// <param name="selectedMotor">The selected motor.</param>
    /// <returns>Bigger motor if available.</returns>
    MotorProductData? GetBiggerMotor(List<MotorProductData> possibleMotors, MotorProductData selectedMotor);
}
