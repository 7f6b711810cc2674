/*
 * Computes the max curve as one net value per speed point. For each point it takes the
 * gearbox-limited current and splits it into q and d parts under the inverter voltage. It turns
 * that split into motor torque minus the point's torque loss, then subtracts the gearbox loss
 * torque. Torque losses and winding temperatures are parallel lists indexed like the speed points.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics.Interpolation;
using Shared.Motor.DomainServices.ThermalModel.CurrentOperations;
using Shared.Motor.DomainServices.ThermalModel.GearboxLossCalculation;

namespace Shared.Motor.DomainServices.ThermalModel.MaxCurveCalculation
{
    public class MaxCurveCalculator : IMaxCurveCalculator
    {
        private readonly double _maxCurrent;
        private readonly double _voltage;
        private readonly ICurrentSplitter _currentSplitter;
        private readonly IInterpolation _currentInterpolator;
        private readonly IMaxCurrentAtSpeedPointCalculator _maxCurrentAtSpeedPointCalculator;
        private readonly IGearboxLossCalculator _gearboxLossCalculator;
        private readonly IReadOnlyList<double> _torqueLosses;
        private readonly IReadOnlyList<double> _tempWinding;

        public MaxCurveCalculator(double maxCurrent, double voltage, ICurrentSplitter currentSplitter,
            IInterpolation currentInterpolator, IMaxCurrentAtSpeedPointCalculator maxCurrentAtSpeedPointCalculator,
            IGearboxLossCalculator gearboxLossCalculator, IReadOnlyList<double> torqueLosses, IReadOnlyList<double> tempWinding)
        {
            _maxCurrent = maxCurrent;
            _voltage = voltage;

            if (currentSplitter == null)
            {
                throw new ArgumentNullException(nameof(currentSplitter));
            }

            _currentSplitter = currentSplitter;

            if (currentInterpolator == null)
            {
                throw new ArgumentNullException(nameof(currentInterpolator));
            }

            _currentInterpolator = currentInterpolator;

            if (maxCurrentAtSpeedPointCalculator == null)
            {
                throw new ArgumentNullException(nameof(maxCurrentAtSpeedPointCalculator));
            }

            _maxCurrentAtSpeedPointCalculator = maxCurrentAtSpeedPointCalculator;

            if (gearboxLossCalculator == null)
            {
                throw new ArgumentNullException(nameof(gearboxLossCalculator));
            }

            _gearboxLossCalculator = gearboxLossCalculator;

            if (torqueLosses == null)
            {
                throw new ArgumentNullException(nameof(torqueLosses));
            }

            _torqueLosses = torqueLosses;

            if (tempWinding == null)
            {
                throw new ArgumentNullException(nameof(tempWinding));
            }

            // Both lists must have equal length here, and CalculateMaxCurve also requires the
            // speed points to have that same length.
            if (tempWinding.Count != torqueLosses.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(tempWinding), "Number of torque losses must be the same as number of winding temperatures.");
            }

            _tempWinding = tempWinding;
        }

        public List<double> CalculateMaxCurve(IReadOnlyList<double> speedPoints)
        {
            if (speedPoints == null)
            {
                throw new ArgumentNullException(nameof(speedPoints));
            }

            if (_torqueLosses.Count != speedPoints.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(speedPoints), "Number of speed points differs from number of torque losses.");
            }

            if (_tempWinding.Count != speedPoints.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(speedPoints), "Number of windings temperature differs from number of speed points.");
            }

            var maxPower = new List<double>(speedPoints.Count);

            for (var runIndex = 0; runIndex < speedPoints.Count; runIndex++)
            {
                // The same index picks speed, torque loss and winding temperature, so the three
                // lists must line up point by point.
                var currentAtSpeedPoint = _maxCurrentAtSpeedPointCalculator.CalculateMaxCurrentAtSpeedPoint(speedPoints[runIndex], _torqueLosses[runIndex]);
                // The splitter gets the global maximum current as its ceiling for raising the
                // total, while the per-point current is only its starting value.
                var (iq, _, phi) = _currentSplitter.SplitCurrents(currentAtSpeedPoint, _maxCurrent, speedPoints[runIndex], _voltage, _tempWinding[runIndex]);
                // The interpolator is evaluated at the splitter's capped current magnitude and
                // only the q current multiplies it, so d current adds no torque here.
                var torqueMotor = _currentInterpolator.Interpolate(phi) * iq - _torqueLosses[runIndex];

                var (output, outputM2) = _gearboxLossCalculator.CalculateGearboxLoss(speedPoints[runIndex], torqueMotor);

                // A NaN loss torque ends the curve at this point, so the returned list can be
                // shorter than the speed points and all later points are dropped.
                if (double.IsNaN(outputM2))
                {
                    break;
                }

                // The value kept is motor torque minus gearbox loss torque; the power element of
                // the loss result is not used.
                maxPower.Add(torqueMotor - outputM2);
            }

            return maxPower;
        }
    }
}
