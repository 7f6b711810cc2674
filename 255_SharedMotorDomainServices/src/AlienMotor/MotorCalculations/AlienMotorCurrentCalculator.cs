/*
 * Converts a load into a current through a load-per-current constant that changes with load. The
 * constructor builds a three-point curve of that constant, and CalculateCurrent looks up the
 * constant for the load's magnitude and divides the load by it. If the max load does not exceed
 * the rated load, no curve is built and every current is null.
 */
using Shared.Common.DomainModel.Commons.Curves;
using System;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations
{
    internal class AlienMotorCurrentCalculator
    {
        private ICurve2DAccessor ConstantCurve { get; set; }

        public AlienMotorCurrentCalculator(double ratedLoad, double ratedCurrent, double maxLoad, double maxCurrent)
        {
            if (Compare.Double.IsLowerOrEqual(maxLoad, ratedLoad))
            {
                return;
            }

            // Example: rated 100 at 2 A and max 300 at 10 A give constants of 50 and 30. The curve
            // points are then (0, 50), (100, 50) and (300, 30).
            var calcRatedLoadConstant = ratedLoad / ratedCurrent;
            var calcMaxLoadConstant = maxLoad / maxCurrent;

            var curve = new Curve2D(3);
            curve.AddPoint(0, calcRatedLoadConstant);
            curve.AddPoint(ratedLoad, calcRatedLoadConstant);
            curve.AddPoint(maxLoad, calcMaxLoadConstant);

            ConstantCurve = curve;
        }

        public double? CalculateCurrent(double? workLoad)
        {
            if (!workLoad.HasValue)
            {
                return null;
            }

            if (ConstantCurve == null)
            {
                return null;
            }

            // A missing constant, or one not greater than zero, yields null instead of a division.
            var constant = GetConstantFromCurve(Math.Abs(workLoad.Value));

            if (constant != null && Compare.Double.IsGreater(constant.Value, 0))
            {
                return workLoad / constant.Value;
            }

            return null;
        }

        public double? GetConstantFromCurve(double loadAbsolute)
        {
            if (ConstantCurve == null)
            {
                return null;
            }

            // Both the raw load and its value rounded to 3 significant digits go to the curve. An
            // extrapolated lookup is tried only when the direct lookup fails.
            var (significanceLoadAbsolute, _) =
                Significance.RoundToSigDigits(loadAbsolute, 3);

            if (ConstantCurve.TryGetYFromX(loadAbsolute, significanceLoadAbsolute, out var constant))
            {
                return constant;
            }

            if (ConstantCurve.TryGetYFromXExtrapolated(loadAbsolute, significanceLoadAbsolute, out var extrapolatedConstant))
            {
                return extrapolatedConstant;
            }

            return null;
        }
    }
}
