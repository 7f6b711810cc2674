/*
 * Turns speed-dependent power loss into loss torque for a list of speeds. For each speed in 1/s it
 * forms n per minute and sums a linear term (n/1000 × linear coefficient) and a quadratic term
 * (n²/10⁶ × quadratic coefficient). That sum is divided by ω = 2π·n/60. Example: coefficients 10
 * and 5 at 50 1/s give 30 + 45 = 75, divided by ω ≈ 314.16, about 0.239.
 */
using System;
using System.Collections.Generic;
using Shared.Motor.DomainServices.ThermalModel.Compare;

namespace Shared.Motor.DomainServices.ThermalModel.TorqueLossCalculation
{
    public class TorqueLossCalculatorSpeedDependent : ITorqueLossCalculatorSpeedDependent
    {
        private readonly double _lossCoeffSpeedLinear;
        private readonly double _lossCoeffSpeedQuadratic;

        /// <summary>
        /// Both coefficients must be non-zero; negative values pass.
        /// </summary>
        public TorqueLossCalculatorSpeedDependent(double lossCoeffSpeedLinear, double lossCoeffSpeedQuadratic)
        {
            if (CompareDouble.IsEqual(0.0, lossCoeffSpeedLinear))
            {
                throw new ArgumentOutOfRangeException(nameof(lossCoeffSpeedLinear),
                    "Division by zero will follow at calculation.");
            }
            if (CompareDouble.IsEqual(0.0, lossCoeffSpeedQuadratic))
            {
                throw new ArgumentOutOfRangeException(nameof(lossCoeffSpeedQuadratic),
                    "Division by zero will follow at calculation.");
            }
            _lossCoeffSpeedLinear = lossCoeffSpeedLinear;
            _lossCoeffSpeedQuadratic = lossCoeffSpeedQuadratic;
        }


        /// <summary>
        /// Calculates the torque loss at the given speeds.
        /// </summary>
        /// <param name="speedPoints">A list of speeds in 1/s.</param>
        /// <returns>The torque loss in N*m for each speed.</returns>
        public List<double> CalculateTorqueLoss(IReadOnlyList<double> speedPoints)
        {
            if (speedPoints == null)
            {
                throw new ArgumentNullException(nameof(speedPoints));
            }

            var torqueLossPoints = new List<double>(speedPoints.Count);

            foreach (var speedPoint in speedPoints)
            {
                var speedPerMin = speedPoint * 60;

                // Zero speed would make ω zero, so it is replaced by 10⁻⁶ per minute. The
                // quadratic term then almost vanishes, and the result is about 60 × linear /
                // (2000π) ≈ 0.00955 × linear, the formula's limit as speed tends to zero.
                if (CompareDouble.IsEqual(0, speedPoint))
                {
                    speedPerMin = 1.0E-6;
                }

                var omega = 2.0 * Math.PI * (speedPerMin / 60.0);
                var torquePoint = (CalculateLinearQuotient4Speed(speedPerMin)
                    + CalculateQuadraticQuotient4Speed(speedPerMin)) / omega;

                torqueLossPoints.Add(torquePoint);
            }
            // One entry per input speed in the same order; an empty input gives an empty list.
            return torqueLossPoints;
        }

        /// <summary>
        /// Calculate linear quotient for torque loss based speed dependency
        /// </summary>
        public double CalculateLinearQuotient4Speed(double speedPerMin)
        {
            return (speedPerMin / 1.0E+3) * _lossCoeffSpeedLinear;
        }

        /// <summary>
        /// Calculate quadratic quotient for torque loss based speed dependency
        /// </summary>
        public double CalculateQuadraticQuotient4Speed(double speedPerMin)
        {
            return (speedPerMin * speedPerMin / 1.0E+6) * _lossCoeffSpeedQuadratic;
        }
    }
}
