/*
 * Derives printable geared motor values from an injected continuous curve accessor and an injected
 * torque-to-current function. Curve lookups go through TryGetYFromX, and a failed lookup becomes
 * null, which carries through to power, rated torque and static torque. Current values come
 * straight from the function. Output torques compare continuous torque with torque scaled by the
 * ratio numerator over denominator.
 */
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public class SimoGearDataCalculatorForPrinting
    {
        private ICurve2DAccessor ContinouesCurveAccessor { get; }
        private Func<double, double?> CurrentCaculator { get; }

        public SimoGearDataCalculatorForPrinting(
            Func<double, double?> currentCaculator,
            ICurve2DAccessor continouesCurveAccessor)
        {
            ContinouesCurveAccessor = continouesCurveAccessor;
            CurrentCaculator = currentCaculator;
        }

        private double? GetTorqueFromSpeed(double x, double x_sig)
        {
            if (ContinouesCurveAccessor.TryGetYFromX(x, x_sig, out double y))
            {
                return y;
            }
            return null;
        }

        public double? CalculatePowerAvailable(double adjustedRatedSpeed)
        {
            // The speed is passed both as x and as the second lookup argument. A lookup that finds
            // nothing makes the whole result null through nullable arithmetic.
            double? result = GetTorqueFromSpeed(adjustedRatedSpeed, adjustedRatedSpeed) / 9549.29658551372 * adjustedRatedSpeed;
            return result;
        }
        public double? CalculateStallCurrentAvailable(double staticTorqueAvailable)
        {
            // Stall and rated current share the same injected function, and differ only in the
            // torque the caller passes.
            return CurrentCaculator(staticTorqueAvailable);
        }
        public double? CalculateRatedCurrentAvailable(double ratedTorqueAvailable)
        {
            return CurrentCaculator(ratedTorqueAvailable);
        }
        public double? CalculateAvailableRatedTorque(double adjustedRatedSpeed)
        {
            if (ContinouesCurveAccessor.TryGetYFromX(adjustedRatedSpeed, adjustedRatedSpeed, out double ratedTorque))
            {
                return ratedTorque;
            }
            else
            {
                return null;
            }
        }
        public double CalculateStaticOutputTorque(double M2Continous, double I_Numerator, double I_Denominator)
        {
            double? M0Available = CalculateAvailableStaticTorque();
            // With no curve value at speed zero, the continuous torque is returned unchanged.
            // Otherwise the smaller value wins: M0 10, ratio 20/1 and M2 150 give min(150, 200) =
            // 150.
            return M0Available != null ? Math.Min(M2Continous, (M0Available.Value) * (I_Numerator / I_Denominator)) : M2Continous;
        }
        public double CalculateStaticOutputTorqueCatalog(double M2Continous, double M0_StallTorque, double I_Numerator, double I_Denominator)
        {
            // This works like the method above but takes the stall torque as an argument instead
            // of reading it from the curve.
            return Math.Min(M2Continous, M0_StallTorque * (I_Numerator / I_Denominator));
        }
        /// <summary>
        /// A zero denominator gives an infinite ratio, and a zero numerator divides by zero in both
        /// terms.
        /// </summary>
        public double CalculateMAxAvailableTorque(double NmaxSpeedGearbox, double MaxSpeed, double I_Numerator, double I_Denominator)
        {
            double gearboxRatio = I_Numerator / I_Denominator;
            // Both speeds are divided by the same ratio, so the result is the smaller speed over
            // the ratio. For example, 3000 and 4500 with ratio 10 give 300.
            return Math.Min(NmaxSpeedGearbox / gearboxRatio, MaxSpeed / gearboxRatio);
        }
        public double? CalculateAvailableStaticTorque()
        {
            // Static torque is the curve value at speed zero, or null if the curve has none there.
            return GetTorqueFromSpeed(0, 0);
        }
    }
}
