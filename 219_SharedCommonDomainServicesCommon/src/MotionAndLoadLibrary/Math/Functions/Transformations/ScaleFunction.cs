/*
 * Wraps another function as g(x) = ScaleY·f(x / ScaleX), stretching it along both axes. Each query
 * is mapped into the inner function's coordinates through GetInnerRange, answered by the inner
 * function, and mapped back with ConvertToOuter. Nested scales are folded into one wrapper with
 * multiplied factors. Scaling again either merges the factors or, when they come back to 1,
 * returns the inner function itself.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Transformations
{
    public class ScaleFunction : TransformFunction
    {
        internal ScaleFunction(SteadyFunction innerFunction,double sx, double sy)
        {
            // ScaleX divides x in the evaluator and in the inner range, so 0 is rejected up front.
            if (sx == 0) throw new ArgumentException("sx must not be 0", nameof(sx));

            // Wrapping a ScaleFunction multiplies the factors and keeps its inner function, e.g.
            // Scale(Scale(f, 2, 3), 5, 0.5) becomes factors 10 and 1.5 around f. ScaleX is set
            // before InnerFunction because the setter derives the defined range from it.
            if ((innerFunction is ScaleFunction T) == false)
            {
                ScaleX = sx;
                ScaleY = sy;
                InnerFunction = innerFunction;
            }
            else
            {
                ScaleX = sx * T.ScaleX;
                ScaleY = sy * T.ScaleY;
                InnerFunction = T.InnerFunction;
            }

            Initialize(x => ScaleY * InnerFunction.GetValue(x / ScaleX));
        }


        #region Properties
        public double ScaleX { get; private set; }
        public double ScaleY { get; private set; }
        #endregion

        #region Overrides of object

        public override string ToString()
        {
            if (ScaleX == 1)
                return "{0} * | {1}".FormatInvariant(ScaleY, InnerFunction);
            return "Scale: {0}; {1} | {2}".FormatInvariant(ScaleX, ScaleY, InnerFunction);
        }
        #endregion

        #region Overrides of SteadyFunction

        #region integral & derivative
        public override SteadyFunction CreateIndefiniteIntegral()
        {
            // ∫ sy·f(x/sx) dx = sy·sx·F(x/sx), so the inner integral is scaled by ScaleX in x and
            // by ScaleY·ScaleX in y.
            return new ScaleFunction(InnerFunction.CreateIndefiniteIntegral(), ScaleX, ScaleY * ScaleX);
        }
        #endregion integral & derivative

        #region Method of solving

        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            // Solving ScaleY·f(u) = y becomes f(u) = y / ScaleY on the inner range, and each root
            // is mapped back out.
            return InnerFunction
                .Resolve(y / ScaleY, GetInnerRange(rangeX))
                .Select(i => ConvertToOuter(i));
        }

        public override IEnumerable<IDataPoint> FindZeroesInRange(ValueRange rangeX)
        {
            return InnerFunction
                .FindZeroesInRange(GetInnerRange(rangeX))
                .Select(i => ConvertToOuter(i));
        }

        #endregion Method of solving

        public override ValueRange GetInnerRange(ValueRange outer)
        {
            // A negative ScaleX gives a Minimum above the Maximum here, unlike CreateDefinedRange,
            // which swaps the bounds for a negative factor.
            return new ValueRange(outer.Minimum / ScaleX, outer.Maximum / ScaleX);
        }

        public override IDataPoint ConvertToOuter(IDataPoint inner)
        {
            return ScaleDataPoint(inner, ScaleX, ScaleY);
        }

        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            switch (extremaType)
            {
                case ExtremaType.Minimum:
                    // A negative ScaleY mirrors the graph vertically, so the inner minimum becomes
                    // the outer maximum and vice versa. Any other extrema type throws.
                    if (ScaleY < 0)
                        extremaType = ExtremaType.Maximum;
                    break;
                case ExtremaType.Maximum:
                    if (ScaleY < 0)
                        extremaType = ExtremaType.Minimum;
                    break;
                default:
                    throw new ArgumentException("invalid extremaType", nameof(extremaType));
            }

            return ConvertToOuter(InnerFunction.GetExtremumInRange(extremaType, GetInnerRange(rangeX)));
        }

        protected override SteadyFunction CreateDerivative()
        {
            // By the chain rule the derivative of sy·f(x/sx) is (sy/sx)·f'(x/sx), i.e. the inner
            // derivative scaled by ScaleX and ScaleY / ScaleX.
            return InnerFunction.Derivative.Scale(ScaleX, ScaleY / ScaleX);
        }

        protected override ValueRange CreateDefinedRange(SteadyFunction function)
        {
            double scaleX = ScaleX;

            // A negative factor reverses the order of the ends, so the bound scaled from the inner
            // maximum becomes the new minimum.
            if (scaleX < 0)
                return new ValueRange(
                    ScaleXValue(function.DefinedRangeX.Maximum, scaleX),
                    ScaleXValue(function.DefinedRangeX.Minimum, scaleX));

            return new ValueRange(
                ScaleXValue(function.DefinedRangeX.Minimum, scaleX), 
                ScaleXValue(function.DefinedRangeX.Maximum, scaleX));
        }

        protected override SteadyFunction GetGenericScale(double sx, double sy)
        {
            var sx1 = MathExtensions.SnapTo(sx * ScaleX, 1.0); // To avoid slighly different coefficients due to rounding errors!
            var sy1 = MathExtensions.SnapTo(sy * ScaleY, 1.0);
            // Factors that combine back to 1 after snapping cancel out, e.g. a scale of 2 followed
            // by 0.5, so the wrapper is dropped and the inner function is returned.
            if ((sx1 == 1) && (sy1 == 1))
                return InnerFunction;
            return new ScaleFunction(InnerFunction, sx1, sy1);
        }
        #endregion Overrides of SteadyFunction
    }

}
