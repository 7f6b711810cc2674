using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the motor of an axis (catalogue motor, drive system or drive train).
/// </summary>
public interface IReadOnlyMotor : IReadOnlyIdentifiable
{
    /// <summary>Order number of the selected base type (empty while none is selected).</summary>
    string GetSelectedBaseTypeOrderNumber();

    /// <summary>Product data key of the selected base type.</summary>
    MotorProductDataId GetSelectedBaseTypeDataId();

    /// <summary>How the inverter is mounted on the motor (drive system), null if it is a plain motor.</summary>
    InverterMounting? GetInverterMounting();
}
