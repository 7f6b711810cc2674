/*
 * Power cable variant for alien motors, set or deleted separately; UseOrderNumber is 0, the
 * default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels
{
    public enum PersistedPowerCableVariant
    {
        UseOrderNumber,
        OCC,
        WithBrake,
        WithoutBrake,
        LinearSeparate,
        LinearCombi
    }
}
