/*
 * Gearbox type read as a nullable value by GetGearboxType; explicit values run without gaps from
 * UNKNOWN 0, the default, to 11.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedGearboxType
    {
        UNKNOWN = 0,
        Helical = 1,
        ParallelShaft = 2,
        BevelHelical = 3,
        HelicalWorm = 4,
        CoolingTower = 5,
        ElectrifiedMonorail = 6,
        Worm = 7,
        Planetary = 8,
        PrecisionPlanetary = 9,
        RightAnglePlanetary = 10,
        PrecisionRightAnglePlanetary = 11,
    }
}
