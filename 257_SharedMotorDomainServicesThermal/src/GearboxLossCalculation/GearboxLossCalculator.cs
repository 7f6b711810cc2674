/*
 * Evaluates an empirical gearbox loss model. For a speed and a torque it sums six coefficient
 * terms and divides by 1 + d × ratio to get a loss torque, then converts that torque to a power
 * loss at the given speed. The constructor rejects missing coefficients, a zero rated torque, and
 * a nonzero g with three stages.
 */
using System;
using Shared.Motor.DomainServices.ThermalModel.Compare;
using Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures;

namespace Shared.Motor.DomainServices.ThermalModel.GearboxLossCalculation
{
    public class GearboxLossCalculator : IGearboxLossCalculator
    {
        private readonly LossCoefficientData _gearboxLossCoefficients;

        public double GearboxRatio { get; }
        private double GearboxRatedTorque { get; }
        private int GearboxStages { get; }
        //private constants 

        private const double SpeedConstN0 = 1000.0;

        public GearboxLossCalculator(double gearboxRatio, double gearboxRatedTorque, int gearboxStages, LossCoefficientData gearboxLossCoefficients)
        {
            if (gearboxLossCoefficients == null)
            {
                throw new ArgumentNullException(nameof(gearboxLossCoefficients));
            }

            if (gearboxRatedTorque == 0)
            {
                throw new ArgumentException("Gearbox rated torque cannot be zero");
            }

            // With three stages the g exponent 1 / (3 - stages) divides by zero, so only g = 0 is
            // accepted, and the g term is then skipped.
            if (!CompareDouble.IsEqual(gearboxLossCoefficients.LossCoefficient_g, 0) && gearboxStages == 3)
            {
                throw new ArgumentException("g-Term cannot be calculated for 3 stages");
            }

            GearboxRatio = gearboxRatio;
            GearboxRatedTorque = gearboxRatedTorque;
            GearboxStages = gearboxStages;
            _gearboxLossCoefficients = gearboxLossCoefficients;
        }

        public (double lossInput, double lossOutput) CalculateGearboxLoss(double speed, double torque)
        {
            // Speed arrives per second and its sign is ignored; 50 becomes 3000 for the terms, and
            // CalculateLoss divides by 60 again.
            speed = Math.Abs(speed) * 60;

            // Negative and NaN torques are treated as zero, so no term receives them.
            if (CompareDouble.IsLower(torque, 0))
            {
                torque = 0;
            }

            if (double.IsNaN(torque))
            {
                torque = 0;
            }

            var across = Calculate_aTerm();
            var bcross = Calculate_bTerm(speed);
            var ccross = Calculate_cTerm(speed);
            var dcross = Calculate_dTerm(torque);
            var fcross = Calculate_fTerm(torque);
            var gcross = Calculate_gTerm(torque, speed);
            var denominatorcross = CalculateDenominatorTerm();


            // At zero speed √0 × ln 0 is 0 × −∞, which is NaN, so the c term is forced to zero for
            // every speed below 1.
            if (CompareDouble.IsGreaterOrEqual(speed, 0) && CompareDouble.IsLower(speed, 1))
            {
                ccross = 0;
            }

            // Example: a = 1, d = 0.01 and ratio 10 with the other terms zero and torque 5 give (1
            // + 0.5) / 1.1 ≈ 1.36.
            var mv = (across + bcross + ccross + dcross + fcross + gcross) / denominatorcross;

            // The first element is the power from CalculateLoss and the second is the loss torque,
            // which the max curve code subtracts and the T1 iteration adds.
            return (CalculateLoss(speed, mv), mv);
        }

        public double Calculate_aTerm()
        {
            return _gearboxLossCoefficients.LossCoefficient_a;
        }

        public double Calculate_bTerm(double speed)
        {
            return _gearboxLossCoefficients.LossCoefficient_b * speed;
        }

        public double Calculate_cTerm(double speed)
        {
            return _gearboxLossCoefficients.LossCoefficient_c * Math.Sqrt(speed) * Math.Log(speed);
        }

        public double Calculate_dTerm(double torque)
        {
            return _gearboxLossCoefficients.LossCoefficient_d * torque * GearboxRatio;
        }

        public double Calculate_fTerm(double torque)
        {
            return _gearboxLossCoefficients.LossCoefficient_f * Math.Pow(torque * GearboxRatio, 2);
        }

        public double Calculate_gTerm(double torque, double speed)
        {
            if (CompareDouble.IsEqual(_gearboxLossCoefficients.LossCoefficient_g, 0) && GearboxStages == 3)
            {
                return 0;
            }

            // One stage gives exponent 1/2 and two stages exponent 1; the term falls by a factor
            // of e for every 1000 of speed.
            return _gearboxLossCoefficients.LossCoefficient_g * Math.Pow(torque * GearboxRatio / GearboxRatedTorque,
                       1 / (3.0 - GearboxStages)) /
                   Math.Exp(speed / SpeedConstN0);
        }

        public double CalculateDenominatorTerm()
        {
            return _gearboxLossCoefficients.LossCoefficient_d * GearboxRatio + 1;
        }

        public static double CalculateLoss(double speed, double mv)
        {
            // A loss torque of 0.5 at 3000 gives 2π × 0.5 × 50 ≈ 157.1.
            return 2 * Math.PI * mv * (speed / 60);
        }
    }
}
