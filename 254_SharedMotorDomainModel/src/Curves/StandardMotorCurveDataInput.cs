using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainModel.Curves;

/// <summary>
/// Wraps the standard motor product data that curve generation reads.
/// </summary>
public class StandardMotorCurveDataInput(MotorProductData motorProductData)
{
    public MotorProductData MotorProductData { get; } = motorProductData;
}
