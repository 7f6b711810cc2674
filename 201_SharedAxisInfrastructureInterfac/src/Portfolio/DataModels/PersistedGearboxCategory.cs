/*
 * Stored gearbox categories with explicit values 2 to 4; no member is 0.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedGearboxCategory
{
    Planetary = 2,
    Standard = 3,
    ExtraLowVoltageServo = 4
}
