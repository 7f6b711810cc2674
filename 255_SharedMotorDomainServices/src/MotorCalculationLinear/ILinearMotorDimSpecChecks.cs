using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;

namespace Shared.Motor.DomainServices.MotorCalculationLinear;

/// <summary>
/// Interface for linear motor dimension specification checks
/// </summary>
public interface ILinearMotorDimSpecChecks
{
    /// <summary>
    /// Check the motor against the dim specs.
    /// </summary>
    /// <param name="motorProductData">Linear motor initial values</param>
    /// <param name="motorDimSpecs">The dimension specifications</param>
    /// <param name="requiredTraversingDistanceByLoad">The required traversing distance</param>
    /// <returns>Values for warnings and errors</returns>
    LinearMotorStatusDimSpecs CheckMotorAgainstDimSpecs(LinearMotorProductData motorProductData, LinearMotorDimSpecs motorDimSpecs, double? requiredTraversingDistanceByLoad);
}
