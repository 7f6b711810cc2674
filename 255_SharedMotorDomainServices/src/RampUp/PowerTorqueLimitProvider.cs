/*
 * Turns optional motoring and regenerative power limits into torque limits, either at one speed or
 * as a curve of torque over speed. Each accessor returns null when its power is not set. Both
 * curve methods share the same sampling and cropping routine.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.RampUp
{
    internal class PowerTorqueLimitProvider : IPowerTorqueLimitProvider
    {
        private readonly double? _availablePower;
        private readonly double? _availableRegenerativePower;
        
        public PowerTorqueLimitProvider(double? availablePower, double? availableRegenerativePower)
        {
            _availablePower = availablePower;
            _availableRegenerativePower = availableRegenerativePower;
        }

        /// <summary>
        /// Null means no power limit is set; otherwise the result of the conversion is passed
        /// through unchanged.
        /// </summary>
        public double? GetTorqueFromPower(double speed)
        {
            if (!_availablePower.HasValue)
            {
                return null;
            }
            return SZMath.TorqueFromPower(speed, _availablePower.Value);
        }

        public double? GetTorqueFromRegenerativePower(double speed)
        {
            if (!_availableRegenerativePower.HasValue)
            {
                return null;
            }
            return SZMath.TorqueFromPower(speed, _availableRegenerativePower.Value);
        }

        public ICurve2DAccessor GetPowerTorqueLimitCurve(double maxX, double maxY)
        {
            return InternalCreatePowerTorqueCurve(maxX, maxY, _availablePower);
        }

        public ICurve2DAccessor GetRegenerativePowerTorqueLimitCurve(double maxX, double maxY)
        {
            return InternalCreatePowerTorqueCurve(maxX, maxY, _availableRegenerativePower);
        }

        /// <summary>
        /// Samples from 0 to maxX in 200 steps and skips any speed where the conversion gives no
        /// torque. It then crops the result at 1.1 times maxY.
        /// </summary>
        internal static ICurve2DAccessor InternalCreatePowerTorqueCurve(double maxX, double maxY, double? power)
        {
            if (!power.HasValue)
            {
                return null;
            }

            var curve = new Curve2D();
            
            var curveStep = maxX / 200;
            var currentX = 0.0;
            while (Double.IsLowerOrEqual(currentX, maxX))
            {
                var torque = SZMath.TorqueFromPower(currentX, power.Value);
                if (torque.HasValue)
                {
                    curve.AddPoint(currentX, torque.Value);
                }

                // A zero maxX gives a zero step, so the loop stops after the sample at zero.
                if (curveStep <= 0.0)
                {
                    break;
                }

                currentX += curveStep;
            }

            var maxYPowerMultiplier = 1.1;

            var relevantYValue = maxY * maxYPowerMultiplier;
            var getXFromY = curve.GetXFromY(relevantYValue);
            // When the curve never reaches the crop level, an empty curve is returned if the level
            // lies below the whole curve, and the uncropped curve otherwise.
            if (!getXFromY.Item1)
            {
                if (Double.IsLower(relevantYValue, curve.GetMinY()))
                {
                    return new Curve2D();
                }
                return curve;
            }

            // For example, maxY 100 gives a level of 110. The cropped curve starts at the first
            // speed where the curve meets that level, at torque 110, and keeps only the samples
            // beyond that speed.
            var croppedCurve = new Curve2D(curve.GetPointCount());
            if (getXFromY.Item2.Count >= 1)
            {
                croppedCurve.AddPoint(getXFromY.Item2[0], relevantYValue);
                foreach (var curvePoint in curve.GetPoints())
                {
                    if (Double.IsGreater(curvePoint.X, getXFromY.Item2[0]))
                    {
                        croppedCurve.AddPoint(curvePoint);
                    }
                }
            }
            return croppedCurve;
        }
    }
}
