/*
 * Estimates the largest electrical motor power, in kW, needed along a torque-over-speed curve, for
 * motoring or for regenerative operation. For each point the injected calculator gives the
 * current, which is capped at the maximum current. A PowerCalculator then combines speed, torque,
 * current and the motor data into electrical power.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.PowerCalculations;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.RampUp
{
    internal class PowerWithLossesProvider : IPowerWithLossesProvider
    {
        private readonly ICurrentCalculatorForOneSegment _currentCalculator;
        private readonly PowerCalculator _powerCalculator;
        
        private readonly double _maxCurrent;
        private readonly double? _stallCurrent;
        private readonly double? _stallTorque;
        private readonly double? _strandResistance;
        private readonly double _motorEta;

        public PowerWithLossesProvider(ICurrentCalculatorForOneSegment currentCalculator, double maxCurrent, 
            double? stallCurrent, double? stallTorque, double? strandResistance, double motorEta)
        {
            _currentCalculator = currentCalculator;
            _maxCurrent = maxCurrent;
            _stallCurrent = stallCurrent;
            _stallTorque = stallTorque;
            _strandResistance = strandResistance;
            _motorEta = motorEta;
            _powerCalculator = new PowerCalculator();
        }
        
        /// <summary>
        /// Ramp-up and ramp-down differ only in the regenerative flag passed on to the power
        /// calculation.
        /// </summary>
        public double? GetMaxElectricalRampUpMotorPower(ICurve2DAccessor torqueOverSpeedCurve)
        {
            return InternalGetMaxElectricalPower(torqueOverSpeedCurve, false);
        }

        public double? GetMaxElectricalRampDownMotorPower(ICurve2DAccessor torqueOverSpeedCurve)
        {
            return InternalGetMaxElectricalPower(torqueOverSpeedCurve, true);
        }

        /// <summary>
        /// Returns null for a missing or empty curve. Points without a power are skipped, so the
        /// result is also null when no point yields one. Otherwise the largest value is kept:
        /// powers of 1.2, 3.5 and 2.0 give 3.5.
        /// </summary>
        internal double? InternalGetMaxElectricalPower(ICurve2DAccessor torqueOverSpeedCurve, bool isRegenerative)
        {
            if (torqueOverSpeedCurve == null)
            {
                return null;
            }
            if (torqueOverSpeedCurve.GetPointCount() == 0)
            {
                return null;
            }

            double? maxRampUpPower = null;
            foreach (var loadPoint in torqueOverSpeedCurve.GetPoints())
            {
                var power = CalculateTotalMotorPower(loadPoint.X, loadPoint.Y, isRegenerative);
                if (power.HasValue && (maxRampUpPower.HasValue == false || Double.IsLower(maxRampUpPower.Value, power.Value)))
                {
                    maxRampUpPower = power;
                }
            }
            return maxRampUpPower;
        }

        internal double? CalculateTotalMotorPower(double speed, double torque, bool isRegenerative)
        {
            // A missing calculator yields null through the null-conditional call, and so does a
            // point the calculator cannot evaluate.
            var current = _currentCalculator?.GetCurrentForSegment(speed, torque, false);
            if (!current.HasValue)
            {
                return null;
            }

            // Where a point would need more than the maximum current, the power is computed at the
            // maximum current.
            if (Double.IsGreater(current.Value, _maxCurrent))
            {
                current = _maxCurrent;
            }

            double? power = _powerCalculator.CalculateElectricalMotorPower(speed, torque, current.Value,
                _motorEta, _stallTorque, _stallCurrent, _strandResistance, isRegenerative);
            
            var unitConversionFactor = 1000; //power from w to kW
            
            return power.HasValue ? power / unitConversionFactor : (double?)null;
        }
    }
}
