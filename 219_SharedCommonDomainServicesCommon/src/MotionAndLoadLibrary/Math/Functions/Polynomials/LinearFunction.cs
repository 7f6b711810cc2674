/*
 * Models a line through the origin, f(x) = Factor·x, with closed-form solving, calculus and
 * scaling. Create builds lines with an offset from two points by shifting the origin line upward.
 * When translated, a purely vertical shift is turned into a PolynomialFunction, while a horizontal
 * one is declined by returning null.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Transformations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials
{
    public class LinearFunction : SteadyFunction
    {
        public LinearFunction(double factor)
        {
            Factor = factor;
            Initialize(x => factor * x);
        }


        #region Properties
        public double Factor { get; private set; }
        #endregion

        #region Overrides of SteadyFunction



        public static SteadyFunction Create(IDataPoint p0, IDataPoint p1)
        {
            // The slope comes from the two points, e.g. (1, 3) and (3, 7) give 2. A slope of
            // exactly 0 yields a constant at p0.Y.
            var factor = (p1.Y - p0.Y) / (p1.X - p0.X);
            if (factor == 0)
                return new ConstantFunction(p0.Y);
            var lf = new LinearFunction(factor);
            // Shifts the origin line up by the gap at p0: with slope 2 and p0 = (1, 3) the gap is
            // 3 - 2 = 1, giving 2x + 1.
            return lf.Translate(0, p0.Y - lf.GetValue(p0.X));
        }

        public override string ToString()
        {
            return "{0} * x".FormatInvariant(Factor);
        }


        #region Method of solving
        public override IEnumerable<IDataPoint> FindZeroesInRange(ValueRange rangeX)
        {
            // With a zero factor the whole line is zero, and a single point is returned with X
            // left as NaN instead of a specific x.
            if (Factor == 0)
            {
                return new IDataPoint[] { new DataPoint(double.NaN, 0) };
            }
            // Otherwise the only root is x = 0, which is returned only when the range contains it.
            if (rangeX.Contains(0))
            {
                return new IDataPoint[] { new DataPoint(0, 0) };
            }
            return new IDataPoint[0];
        }

        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            if (y == 0)
            {
                return FindZeroesInRange(rangeX);
            }
            if (Factor != 0)
            {
                // Inverts y = Factor·x, e.g. Factor 2 and y 6 give x 3. A zero factor with a
                // nonzero y has no solution and falls through to the empty result.
                var x = y / Factor;
                if (rangeX.Contains(x))
                {
                    return new IDataPoint[] { new DataPoint(x, y) };
                }
            }
            return new IDataPoint[0];
        }
        #endregion Method of solving

        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            return null;
        }

        #region integral & derivative
        public override SteadyFunction CreateIndefiniteIntegral()
        {
            // The integral of Factor·x is Factor/2·x², with no constant or linear term.
            return PolynomialFunction.Create(0, 0, Factor / 2);
        }

        #endregion integral & derivative

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            return new double[] { FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(rangeX.Minimum), FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(rangeX.Maximum) };
        }

        protected override SteadyFunction CreateDerivative()
        {
            return new ConstantFunction(Factor);
        }

        protected override SteadyFunction GetGenericScale(double sx, double sy)
        {
            // sy·f(x/sx) = (sy·Factor/sx)·x, e.g. factor 3 with sx 2 and sy 4 gives 6.
            return new LinearFunction(sy * Factor / sx);
        }

        protected override SteadyFunction GetGenericTranslate(double dx, double dy)
        {
            // Only a vertical shift keeps the closed form dy + Factor·x; any horizontal shift not
            // close to 0 yields null.
            if (!MathExtensions.IsVeryCloseTo(dx, 0))
            {
                return null;
            }

            return PolynomialFunction.Create(dy, Factor);
        }

        #endregion Overrides of SteadyFunction
    }

}
