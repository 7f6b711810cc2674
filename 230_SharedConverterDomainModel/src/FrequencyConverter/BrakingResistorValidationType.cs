/*
 * Braking validation kinds; None is zero, so an unset value reads as None.
 */
namespace Shared.Converter.DomainModel.FrequencyConverter;

public enum BrakingResistorValidationType
{
    None = 0,
    BrakingResistor = 1,
    BrakingChopper = 2,
}
