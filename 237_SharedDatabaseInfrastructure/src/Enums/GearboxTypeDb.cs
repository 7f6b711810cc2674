/*
 * Gearbox types without DbString texts; values jump from 7 to 10, leaving 8 and 9 unused.
 */
namespace Shared.Database.Infrastructure.Enums;
public enum GearboxTypeDb
{
    Helical = 1,
    ParallelShaft = 2,
    BevelHelical = 3,
    HelicalWorm = 4,
    Worm = 5,
    ElectrifiedMonorail = 6,
    CoolingTower = 7,
    Planetary = 10,
    PrecisionPlanetary = 11,
    RightAnglePlanetary = 12,
    PrecisionRightAnglePlanetary = 13
}
