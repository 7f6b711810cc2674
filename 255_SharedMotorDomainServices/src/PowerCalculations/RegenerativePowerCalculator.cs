/*
 * Derives regenerative braking figures for a motor over its load cycle. Null loads give null, and
 * a cycle without segments gives zeros. Otherwise, PowerCalculator's motor powers at the given
 * efficiency become braking magnitudes: negative values are flipped and positive ones are zeroed.
 */
using System.Linq;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.PowerCalculations
{
    public static class RegenerativePowerCalculator
    {
        public static MotorRegenerativePowers Calculate(AllLoadsAtStage loadsOnMotor, double motorEfficiency)
        {
            if (loadsOnMotor == null)
            {
                return null;
            }

            if (loadsOnMotor.LoadCycleAtStage == null || !loadsOnMotor.HasLoadCycleWithSegments())
            {
                return new MotorRegenerativePowers(0, 0, 0, 0, null);
            }

            var allMotorPowers = new PowerCalculator().CalculatePowerOnMotorWithMotorEfficiency(loadsOnMotor, motorEfficiency);

            double? rampPeakPower = loadsOnMotor.ElectricalBrakingRamp?.PeakPower * motorEfficiency;

            // The peak uses the load-point powers, while the average uses the sampled power
            // series.
            var peakBraking = allMotorPowers.PowerOnMotorLoadPoints.Max(x => Compare.Double.IsLower(x, 0) ? (x * -1) : 0);
            var averageBraking = allMotorPowers.PowerOnMotor.Select(x => Compare.Double.IsLower(x, 0) ? (x * -1) : 0).ToList();

            var averageBrakingValue = averageBraking.Sum() / averageBraking.Count;

            var cycleLength = loadsOnMotor.LoadCycleAtStage.TotalDuration;
            // Fraction of the cycle spent braking, later scaled to a percent. Twenty braking
            // samples of 0.1 s in a 10 s cycle give 0.2, which is reported as 20.
            var brakingDuration = averageBraking.Count(x => x > 0) * loadsOnMotor.LoadCycleAtStage.DeltaT / cycleLength;

            return new MotorRegenerativePowers(cycleLength, brakingDuration * 100, averageBrakingValue, peakBraking, rampPeakPower);
        }
    }
}
