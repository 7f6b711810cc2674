/*
 * Read-only wrapper that passes one LinearMotorProductData as curve data input.
 */
using Shared.Motor.DomainModel.ProductDataLinear;

namespace Shared.Motor.DomainModel.Curves;

public class LinearMotorCurveDataInput(LinearMotorProductData linearMotorProductData)
{
    public LinearMotorProductData LinearMotorProductData { get; } = linearMotorProductData;
}
