/*
 * Mounting position read by GetMountingPosition; implicit values run from M1 0 to M6 5.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedMountingPositions
    {
        M1,
        M2,
        M3,
        M4,
        M5,
        M6
    }
}
