/*
 * Rated speeds returned as a list by GetRatedSpeeds; Unknown 0 and Any 1 come before the Rpm
 * members.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedRatedSpeed
    {
        Unknown = 0,
        Any = 1,
        Rpm750 = 2,
        Rpm1000 = 3,
        Rpm1500 = 4,
        Rpm2000 = 5,
        Rpm3000 = 6,
        Rpm4500 = 7,
        Rpm6000 = 8,
    }
}
