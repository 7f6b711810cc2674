/*
 * Wraps another function as g(x) = TranslateY + f(x - TranslateX), shifting its graph by the two
 * offsets. Queries are shifted into the inner function's coordinates, answered there, and shifted
 * back, with outer X values rounded through FunctionSmoothing. Repeated translations collapse into
 * one wrapper with summed offsets, or into the inner function when they cancel.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Transformations
{
    public class TranslateFunction : TransformFunction
    {
        internal TranslateFunction(SteadyFunction innerFunction, double dx, double dy)
        {
            // Offsets must be finite, since they are added to every x and y.
            if (double.IsNaN(dx) || double.IsInfinity(dx))
                throw new ArgumentException("invalid dx", nameof(dx));
            if (double.IsNaN(dy) || double.IsInfinity(dy))
                throw new ArgumentException("invalid dy", nameof(dy));
            // Offsets are stored before InnerFunction is assigned because its setter derives the
            // defined range through ConvertToOuter, which reads them.
            TranslateX = dx;
            TranslateY = dy;
            InnerFunction = innerFunction;
            Initialize(x => dy + InnerFunction.GetValue(x - dx));
        }


        #region Properties
        public double TranslateX { get; private set; }
        public double TranslateY { get; private set; }
        #endregion

        #region Overrides of object

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Translate: {0}; {1} | {2}", TranslateX, TranslateY, InnerFunction);
        }

        #endregion

        #region Overrides of SteadyFunction

        #region integral & derivative

        public override SteadyFunction CreateIndefiniteIntegral()
        {
            // ∫ (dy + f(x - dx)) dx = dy·x + F(x - dx). The inner integral is shifted in x only,
            // and a nonzero TranslateY adds the dy·x term as a LinearFunction.
            var integral = InnerFunction.CreateIndefiniteIntegral().Translate(TranslateX, 0);
            if (TranslateY !=0)
                return new Polynomials.LinearFunction(TranslateY).Add(integral);
            return integral;
        }
        #endregion integral & derivative

        #region Method of solving

        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            // Solving dy + f(u) = y becomes f(u) = y - TranslateY on the shifted range.
            return InnerFunction
                .Resolve(y - TranslateY, GetInnerRange(rangeX))
                .Select(i => ConvertToOuter(i));
        }

        #endregion Method of solving

        public override ValueRange GetInnerRange(ValueRange outer)
        {
            return new ValueRange(outer.Minimum - TranslateX, outer.Maximum - TranslateX);
        }

        public override IDataPoint ConvertToOuter(IDataPoint inner)
        {
            return new DataPoint(FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(inner.X + TranslateX), inner.Y + TranslateY);
        }

        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            // A shift keeps the kind of extremum, so the type is passed through unchanged.
            return ConvertToOuter(
                InnerFunction.GetExtremumInRange(extremaType, GetInnerRange(rangeX)));
        }

        protected override SteadyFunction CreateDerivative()
        {
            // The y offset vanishes under differentiation, leaving the inner derivative shifted in
            // x.
            return InnerFunction.Derivative.Translate(TranslateX, 0);
        }

        protected override SteadyFunction GetGenericTranslate(double dx, double dy)
        {
            // Offsets add up, e.g. Translate(f, 2, 1) moved by (-2, -1) gives 0 and 0 after
            // snapping, so f itself is returned.
            double dx1 = MathExtensions.SnapTo(dx + TranslateX, 0);
            double dy0 = MathExtensions.SnapTo(dy + TranslateY, 0);
            if (dx1 == 0d && dy0 == 0d)
                return InnerFunction;
            return new TranslateFunction(InnerFunction, dx1, dy0);
        }
        #endregion Overrides of SteadyFunction
    }

}
