/*
 * Represents the function f(x) = c over its defined x range. It overrides the SteadyFunction hooks
 * with closed forms: solving compares against c, the integral becomes a linear function and the
 * derivative is the zero constant. Scaling and translating build a new constant function and carry
 * the defined x range over through the base class helpers, so the result stays a ConstantFunction
 * rather than a wrapping transform.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using System;
using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials
{
    public class ConstantFunction : SteadyFunction
    {
        public ConstantFunction(double constantValue)
        {
            ConstantValue = constantValue;
            // The stored value is captured by the evaluator lambda, so f(x) returns it for every
            // x.
            Initialize(x => constantValue);
        }


        #region Properties
        public double ConstantValue { get; private set; }
        #endregion

        #region Overrides of SteadyFunction

        #region method of resolving

        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            // The comparison is exact. A match returns one point with X left as NaN, since no
            // single x is picked out; any other y returns an empty sequence.
            var success = ConstantValue == y;
            return success ? new IDataPoint[] { new DataPoint(double.NaN, y) } : new IDataPoint[0];
        }

        #endregion method of resolving

        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            return null;
        }

        #region integral & derivative
        public override SteadyFunction CreateIndefiniteIntegral()
        {
            // The integral of c is c·x with a zero constant. For c = 0 a zero constant is kept
            // instead of a LinearFunction with factor 0.
            if (ConstantValue == 0)
            {
                return new ConstantFunction(0);
            }
            return new LinearFunction(ConstantValue);
        }

        #endregion integral & derivative

        public override string ToString()
        {
            return "const {0}".FormatInvariant(ConstantValue);
        }

        protected override SteadyFunction CreateDerivative()
        {
            return new ConstantFunction(0);
        }

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            // Two x samples, the rounded ends of the range, are enough for a function whose value
            // does not change.
            return new double[] { FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(rangeX.Minimum), FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(rangeX.Maximum) };
        }

        protected override SteadyFunction GetGenericScale(double sx, double sy)
        {
            // sy only scales the value, e.g. const 3 with sy 0.5 gives const 1.5; sx acts only on
            // the defined x range.
            var constantFunction = new ConstantFunction(sy * ConstantValue);

            constantFunction.DefineRangeX(ScaleRangeX(DefinedRangeX, sx));

            return constantFunction;
        }

        protected override SteadyFunction GetGenericTranslate(double dx, double dy)
        {
            // dy adds to the value, e.g. const 3 with dy 2 gives const 5; dx only moves the
            // defined x range.
            var constantFunction = new ConstantFunction(dy + ConstantValue);

            constantFunction.DefineRangeX(TranslateRangeX(DefinedRangeX, dx));

            return constantFunction;
        }

        #endregion Overrides of SteadyFunction
    }

}
