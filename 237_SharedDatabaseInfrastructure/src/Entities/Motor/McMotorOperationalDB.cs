/*
 * Operational data for a motor. It extends the shared operational base with an overload method,
 * stall and short-circuit values, a brake, speed limits, thermal values and current interpolation
 * settings. Its links to products go through the MotorCombinations join rows.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class McMotorOperationalDb : MotorOperationalDbBase
    {
        public McMotorOperationalDb()
        {
            // Curves is inherited from the base class and is set to a plain list of base link
            // rows. Both lists start empty, so a new record needs no null checks.
            Curves = new List<MotorCurveCombinationDbBase>();
            MotorCombinations = new List<McMotorCombinationDb>();
        }

        // Specific properties
        public OverloadCheckMethodDb? OverloadCheckMethod { get; set; }
        public double? StallTorque { get; set; }
        public double? StallCurrent { get; set; }
        public double? ShortCircuitCurrent { get; set; }
        public BrakeDb? Brake { get; set; }
        public double? MaxCurrentTimeConstant { get; set; }
        public double? K4HeatingFactor { get; set; }
        public double? K4CoolingFactor { get; set; }
        public bool? AllowVpm { get; set; }
        public double? MaxSpeedInv_410 { get; set; }
        public double? MaxSpeedInv_820 { get; set; }
        public double? StaticTorqueThermal { get; set; }
        public double? StaticSpeedThermal { get; set; }
        public double? DefaultResistancePerMeter { get; set; }
        /// <summary>
        /// Two torque values and two current values, plus the interpolation type below. All of them
        /// are optional, so any one may be missing.
        /// </summary>
        public double? CurrentInterpolTorque1 { get; set; }
        public double? CurrentInterpolTorque2 { get; set; }
        public double? CurrentInterpolCurrent1 { get; set; }
        public double? CurrentInterpolCurrent2 { get; set; }
        public CurrentInterpolationTypeDb? CurrentInterpolType { get; set; }

        // Table for make model combination
        public IList<McMotorCombinationDb> MotorCombinations { get; set; } 
    }
}
