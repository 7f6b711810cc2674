/*
 * Three brake movement choices; CriticalMovement, value 0, is the default.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile
{
    public enum PersistedBrakeMovementType
    {
        CriticalMovement,
        Movement,
        SpecificValue
    }
}
