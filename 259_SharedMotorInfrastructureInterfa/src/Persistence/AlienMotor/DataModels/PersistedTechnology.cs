/*
 * Technology shared by GetTechnology, SetTechnology and SetMotorTechnology; UNKNOWN 0 is the
 * default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels
{
    public enum PersistedTechnology
    {
        UNKNOWN = 0,
        RotaryAsynchronous = 1,
        RotarySynchronous = 2,
        LinearSynchronous = 3,
    }
}
