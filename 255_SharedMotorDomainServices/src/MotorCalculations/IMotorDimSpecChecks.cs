using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.MotorCalculations;

/// <summary>
/// Interface for motor dimension specification status check
/// </summary>
public interface IMotorDimSpecChecks
{
    /// <summary>
    /// Checks the motor against dim specs.
    /// </summary>
    /// <param name="motorProductData">The motor product data.</param>
    /// <param name="brakeProductData">The mechanical brake product data.</param>
    /// <param name="motorDimSpecs">The motor dim specs.</param>
    /// <param name="axisDataForMotors">The axis data for motors.</param>
    /// <returns>motor dimension specification status</returns>
    MotorDimensioningStatusDimensioningSpecs CheckMotorAgainstDimSpecs(
        MotorProductData motorProductData,
        MechanicalBrakeProductData? brakeProductData,
        MotorDimensioningSpecifications motorDimSpecs,
        IAxisDataForMotors? axisDataForMotors);
}
