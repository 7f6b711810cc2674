/*
 * Sorting criteria for the base type list, read for any motor and set only through the linear
 * motor persistence.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedSortingCriteria
    {
        UNKNOWN = 0,
        MotorPower = 1,
        GearboxSize = 2,
        RatedTorque = 3,
        StaticTorque = 4,
        RatedPower = 5,
        MotorSize = 6,
        PowerDensity = 7,
        RatedForce = 8,
        StaticForce = 9,
        /// <summary>
        /// Numbering is not contiguous: after StaticForce 9 it jumps to 22, then to 26, and then to
        /// 33 through 36.
        /// </summary>
        FrameSize = 22,
        Weight = 23,
        InertiaClass = 26,
        Length = 33,
        InputVoltage = 34,
        DesignNoLDM = 35,
        NoFlowUnits = 36,
    }
}
