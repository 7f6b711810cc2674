/*
 * Required speed range read as a nullable value; Any 0 is the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedSpeedRange
    {
        Any = 0,
        OneToFive = 1,
        OneToTen = 2,
        OneToEightPointSeven = 3,
    }
}
