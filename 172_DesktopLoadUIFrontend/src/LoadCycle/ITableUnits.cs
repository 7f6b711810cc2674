/*
 * Declares a settable unit identifier for each quantity in a table, from duration to the
 * acceleration and speed limits, so an implementer can read and change each unit.
 */
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public interface ITableUnits
    {
        UnitId DurationUnit { get; set; }
        /// <summary>
        /// Speed has only an end unit, while torque and acceleration each have separate start and
        /// end units.
        /// </summary>
        UnitId EndSpeedUnit { get; set; }
        UnitId StartTorqueUnit { get; set; }
        UnitId EndTorqueUnit { get; set; }
        UnitId StartAccelerationUnit { get; set; }
        UnitId EndAccelerationUnit { get; set; }
        UnitId MassInertiaUnit { get; set; }
        UnitId AdditionalInertiaUnit { get; set; }
        UnitId AccelerationLimitUnit { get; set; }
        UnitId SpeedLimitUnit { get; set; }
    }
}
