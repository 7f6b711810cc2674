/*
 * Finds the input torque the gearbox allows at a speed by fixed-point iteration. Each pass takes
 * the allowed output torque divided by the ratio and adds the gearbox loss torque at the current
 * estimate, repeating until the estimate settles.
 */
using System;
using Shared.Motor.DomainServices.ThermalModel.GearboxLossCalculation;

namespace Shared.Motor.DomainServices.ThermalModel.MaxCurveCalculation
{
    public class MaxT1Calculator : IMaxT1Calculator
    {
        private const double MaxNumberIterations = 10;
        private readonly double _initialT1;
        private readonly double _allowedDiffT1;
        
        private readonly IGearboxLossCalculator _gearboxLossCalculator;

        public MaxT1Calculator(double gearboxRatio, double initialMaxTorqueM2,
             double gearboxMaxTorqueM2, IGearboxLossCalculator gearboxLossCalculator)
        {
            _initialT1 = initialMaxTorqueM2 / gearboxRatio;
            // The convergence tolerance is the gearbox maximum torque over 100000, so 600 gives
            // 0.006; with ratio 10 and an initial 500 the start value is 50.
            _allowedDiffT1 = gearboxMaxTorqueM2 / 100000;
            if (gearboxLossCalculator == null)
            {
                throw new ArgumentNullException(nameof(gearboxLossCalculator));
            }
            _gearboxLossCalculator = gearboxLossCalculator;
        }

        public double CalculateMaxT1(double speed)
        {
            var diffT1 = 1e6;
            var maxOutputTorque = _initialT1;

            // The condition groups as (fewer than ten runs and still changing) or fewer than two
            // runs, so at least two passes always happen even if the first one already settles.
            for (var runIteration = 0; runIteration < MaxNumberIterations && diffT1 > _allowedDiffT1 || runIteration < 2; runIteration++)
            {
                var torqueLoss = _gearboxLossCalculator.CalculateGearboxLoss(speed, maxOutputTorque).Item2;
                var currentOutputTorque = maxOutputTorque;
                maxOutputTorque = _initialT1 + torqueLoss;
                diffT1 = Math.Abs(currentOutputTorque - maxOutputTorque);
            }

            return maxOutputTorque;
        }
    }
}
