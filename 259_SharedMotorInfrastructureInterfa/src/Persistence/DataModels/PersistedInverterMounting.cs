/*
 * Inverter mounting, read both for the motor and for its product; Unknown 0 is the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedInverterMounting
    {
        Unknown = 0,
        MotorMounted = 1,
        WallMounted = 2
    }
}
