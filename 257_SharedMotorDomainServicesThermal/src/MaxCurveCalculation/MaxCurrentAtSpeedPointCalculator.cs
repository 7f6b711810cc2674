/*
 * Finds the current the motor may draw at a speed so that motor torque does not exceed what the
 * gearbox can take plus the loss torque. The constructor samples 20 currents from zero to the
 * maximum and turns each into torque as current times the factor the supplied interpolator returns
 * for it. It then builds an inverse spline from torque back to current.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics.Interpolation;
using Shared.Motor.DomainServices.ThermalModel.Common;

namespace Shared.Motor.DomainServices.ThermalModel.MaxCurveCalculation
{
    public class MaxCurrentAtSpeedPointCalculator : IMaxCurrentAtSpeedPointCalculator
    {
        private readonly double _maxCurrentMotor;
        private readonly double _maxTorqueMotor;
        private readonly IMaxT1Calculator _maxT1Calculator;
        private readonly LinearSpline _torqueInterpolator;

        public MaxCurrentAtSpeedPointCalculator(double maxCurrentMotor, IMaxT1Calculator maxT1Calculator, IInterpolation currentInterpolator)
        {
            _maxCurrentMotor = maxCurrentMotor;

            if (maxT1Calculator == null)
            {
                throw new ArgumentNullException(nameof(maxT1Calculator));
            }

            _maxT1Calculator = maxT1Calculator;

            if (currentInterpolator == null)
            {
                throw new ArgumentNullException(nameof(currentInterpolator));
            }

            var (currents, torques) = CreateCurrentsAndTorquesRotatingField(_maxCurrentMotor, currentInterpolator);
            _torqueInterpolator = LinearSpline.Interpolate(torques, currents);
            // Torque at maximum current, the ceiling that the lookup compares against.
            _maxTorqueMotor = (currentInterpolator.Interpolate(maxCurrentMotor) * maxCurrentMotor);
        }

        public double CalculateMaxCurrentAtSpeedPoint(double speed, double torqueLoss)
        {
            var currentAtSpeedPoint = _maxCurrentMotor;

            var maxOutputTorque = _maxT1Calculator.CalculateMaxT1(speed);

            // The current is looked up only when the gearbox-limited torque plus loss falls below
            // that ceiling; otherwise the full maximum current is kept, so the spline is not asked
            // for torques at or above its last sample.
            if (maxOutputTorque < _maxTorqueMotor - torqueLoss)
            {
                currentAtSpeedPoint = _torqueInterpolator.Interpolate(maxOutputTorque + torqueLoss);
            }

            return currentAtSpeedPoint;
        }

      
        public static (List<double> currents, List<double> torques) CreateCurrentsAndTorquesRotatingField(double maxCurrent,
            IInterpolation currentInterpolator)
        {
            if (currentInterpolator == null)
            {
                throw new ArgumentNullException(nameof(currentInterpolator));
            }

            // Twenty points start at zero, so the first torque is zero and the inverse spline
            // covers zero up to the torque at maximum current.
            var currents = Linspace.MakeValues(0, maxCurrent, 20);
            var torques = new List<double>(currents.Count);

            foreach (var current in currents)
            {
                torques.Add(currentInterpolator.Interpolate(current) * current);
            }

            return (currents, torques);

        }
    }
}
