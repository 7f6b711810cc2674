/*
 * Builds a piecewise function from SteadyFunction pieces, each starting at its own lower x. Define
 * appends pieces in strictly ascending order, and Close then sets every upper bound, marks the
 * last piece and installs FindValue as the value delegate, so Close must follow the Define calls
 * before the function is used. A value is found by GetRangeFunction, which picks the first piece
 * whose Range.Contains accepts x. Zeroes, resolution, extrema and rasterization merge each piece's
 * results over the overlap of its own range with the requested one. Derivative, integral and
 * scaling each build a new RangedFunction piece by piece and close it.
 */
using JetBrains.Annotations;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions
{
    public class RangedFunction : SteadyFunction, IDisposable
    {

        #region Variables

        // this reference might be changed after it has been calculated...
        [NonSerialized]
        List<Range> _ranges = new List<Range>();
        /// <summary>
        /// Per-thread record of the piece last chosen by GetRangeFunction, reset to the first piece
        /// by Close and released by Dispose.
        /// </summary>
        readonly ThreadLocal<Range> currentRange = new ThreadLocal<Range>();

        #endregion Variables


        #region Properties

        public int RangeCount => _ranges.Count;

        /// <summary>
        /// ElementAt on a List uses its indexer, so an index outside 0..RangeCount-1 throws.
        /// </summary>
        public Range this[int index] => _ranges.ElementAt(index);

        /// <summary>
        /// This is the internal list itself, so changes made through it alter this function and
        /// skip the ordering check in Define.
        /// </summary>
        public List<Range> Ranges => _ranges;

        #endregion Properties


        #region Methods

        public RangedFunction Define(double lowerX, [NotNull] SteadyFunction function)
        {
            if (function == null)
            {
                throw new ArgumentNullException(nameof(function));
            }

            // Each lower x must be strictly above the previous one: Define(0, f).Define(2, g)
            // works, but a following Define(2, h) throws.
            if (_ranges.Count > 0 && _ranges.LastOrDefault().LowerX >= lowerX)
            {
                throw new ArgumentOutOfRangeException(nameof(lowerX), "Ranges must be defined ascending and non overlapping");
            }

            _ranges.Add(new Range(lowerX, function));
            return this;
        }

        public RangedFunction Close(double upperX)
        {
            if (_ranges.Count == 0)
            {
                throw new InvalidOperationException("No ranges defined");
            }

            // Each piece ends where the next begins. For a next lower x of 2.0, subtracting
            // double.Epsilon rounds back to 2.0, so the border goes to one piece only because
            // Range.Contains treats UpperX as exclusive.
            for (var i = 0; i < _ranges.Count - 1; i++)
            {
                var first = _ranges[i];
                var second = _ranges[i + 1];
                first.UpperX = second.LowerX - double.Epsilon;
            }

            var last = _ranges.LastOrDefault();
            last.UpperX = upperX;
            // Only the last piece includes its upper bound, which lets x equal to the overall
            // maximum find a piece.
            last.IsLast = true;

            // define the function...
            Initialize(FindValue);

            // ... and the range
            DefineRangeX(new ValueRange(_ranges.FirstOrDefault().LowerX, last.UpperX));

            // reset and return
            currentRange.Value = _ranges.FirstOrDefault();
            return this;
        }

        public override SteadyFunction DefineRangeX(ValueRange rangeX)
        {
            // The overall bounds are also copied into the first piece's lower x and the last
            // piece's upper x; inner borders stay where they are.
            base.DefineRangeX(rangeX);

            // make sure lowest and highest x are properly defined
            if (_ranges.Any())
            {
                _ranges.FirstOrDefault().LowerX = rangeX.Minimum;
                _ranges.LastOrDefault().UpperX = rangeX.Maximum;
            }

            return this;
        }

        public override IEnumerable<IDataPoint> FindZeroesInRange(ValueRange rangeX)
        {
            // Each overlapping piece searches only its share of rangeX. Distinct drops repeats by
            // the point type's equality, points with NaN x are removed, and the result is sorted
            // by x.
            return new List<IDataPoint>(_ranges
                    .Where(r => r.DefinedRangeX.Intersects(rangeX))
                    .SelectMany(r => r.Function.FindZeroesInRange(r.DefinedRangeX.Intersect(rangeX)))
					.Distinct()
                    .Where(p => !double.IsNaN(p.X)))
                .OrderBy(p => p.X);
        }

        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            var ranges = _ranges.Where(r => r.DefinedRangeX.Intersects(rangeX));
            foreach (var range in ranges)
            {
                var intersecetRange = range.DefinedRangeX.Intersect(rangeX);
                range.Function.Resolve(y, intersecetRange);
            }
            // Each piece's solutions on its share of rangeX are merged and de-duplicated, then
            // passed with this function, y and rangeX to CleanResolveAtRangeBorder for the final
            // result.
            var resolvedPoints = ranges.SelectMany(r => r.Function.Resolve(y, r.DefinedRangeX.Intersect(rangeX))).Distinct();

            return GenericFunctionAlgorithms.CleanResolveAtRangeBorder(this, resolvedPoints, y, rangeX);
        }

        public override string ToString()
        {
            using (var sw = new StringWriter(CultureInfo.InvariantCulture))
            {
                foreach (var range in _ranges)
                {
                    // Pieces starting at 0 (f) and 2 (g), closed at 5, print as "0>  f  <2>  g
                    // <5>".
                    sw.Write("{0}>  {1}  <".FormatInvariant(range.LowerX, range));
                }
                sw.Write("{0}>".FormatInvariant(DefinedRangeX.Maximum));
                return sw.ToString();
            }
        }

        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            // Pieces without an extremum in their share give null and are skipped; if none remain,
            // both cases return null.
            var rangedExtremums = _ranges
                .Where(r => r.DefinedRangeX.Intersects(rangeX))
                .Select(r => r.Function.GetExtremumInRange(extremaType, r.DefinedRangeX.Intersect(rangeX)))
                .Where(p => p != null);
            switch (extremaType)
            {
                case ExtremaType.Minimum:
                    return rangedExtremums.OrderBy(p => p.Y).FirstOrDefault();
                case ExtremaType.Maximum:
                    return rangedExtremums.OrderByDescending(p => p.Y).FirstOrDefault();
                default:
                    // Any type other than Minimum or Maximum throws.
                    throw new MathException("ExtremaType.{0} not supported in GenericFunction.", extremaType);
            }
        }

        public override SteadyFunction CreateIndefiniteIntegral()
        {
            var function = new RangedFunction();

            var translationY = 0.0;
            foreach (var range in _ranges)
            {
                var x = range.LowerX;
                var integral = range.Function.Integrate(x);
                // Each piece's integral is raised by the sum of the earlier integrals' values at
                // their upper ends: if these are 3 and 1, the third piece is shifted up by 4.
                function.Define(x, integral.Translate(0, translationY));
                translationY += integral.GetValue(range.DefinedRangeX.Maximum);
            }

            return function.Close(DefinedRangeX.Maximum);
        }

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            var values = new List<double>();
            foreach (var range in _ranges)
            {
                if (!range.DefinedRangeX.Intersects(rangeX))
                {
                    continue;
                }

                // The piece count is passed on to each piece's own rasterization.
                var vals = range.Function.GetRasterizeValuesX(rangeX.Intersect(range.DefinedRangeX), _ranges.Count).ToList();
                if (vals.Count > 1)
                {
                    // A point 1E-10 past the first value, rounded by
                    // ConvertTimeToValueWithSupportedDecimales, is added when it still lies below
                    // the second value, so a sample sits just right of the piece's start.
                    var nextValue = (vals.First() + 1E-10).ConvertTimeToValueWithSupportedDecimales();
                    if (nextValue < vals[1])
                    {
                        vals.Insert(1, nextValue);
                    }
                }
                values.AddRange(vals);

                bool valueAtRangeBorder = values.Last().IsVeryCloseTo(range.DefinedRangeX.Maximum);
                // For an inner piece, a value on its upper border is moved 1E-10 below it, leaving
                // the border itself to the next piece's first value.
                if (!range.IsLast && valueAtRangeBorder)
                {
                    values[values.Count - 1] = (range.DefinedRangeX.Maximum - 1E-10).ConvertTimeToValueWithSupportedDecimales();
                }
                else if (range.IsLast && valueAtRangeBorder)
                {
                    // For the last piece, the border value is kept, and the value just below it is
                    // inserted before it when that is above the preceding value.
                    var value = (range.DefinedRangeX.Maximum - 1E-10).ConvertTimeToValueWithSupportedDecimales();
                    var count = values.Count;
                    if (count > 1 && values[count - 2] < value)
                    {
                        values.Insert(count - 1, value);
                    }
                }
            }
            return values;
        }

        #endregion Methods


        #region Functions

        protected override SteadyFunction CreateDerivative()
        {
            // The derivative keeps the same lower bounds and overall maximum, with each piece
            // replaced by its own derivative.
            var rangedFunction = new RangedFunction();

            foreach (var range in _ranges)
            {
                rangedFunction.Define(range.LowerX, range.Function.Derivative);
            }

            return rangedFunction.Close(DefinedRangeX.Maximum);
        }

        /// <summary>
        /// Lower bounds and the maximum are multiplied by sx: pieces at 0 and 3 with maximum 5
        /// become 0, 6 and 10 when sx = 2. With sx = 0 or a negative sx, the bounds are no longer
        /// ascending, so Define throws.
        /// </summary>
        protected override SteadyFunction GetGenericScale(double sx, double sy)
        {
            var function = new RangedFunction();

            foreach (var range in _ranges)
            {
                double x = range.LowerX;
                var scaledFunction = range.Function.Scale(sx, sy);
                function.Define(x * sx, scaledFunction);
            }

            return function.Close(DefinedRangeX.Maximum * sx);
        }

        #endregion Functions


        #region Helper

        /// <summary>
        /// Value delegate installed by Close; every evaluation goes through the piece lookup below.
        /// </summary>
        private double FindValue(double x)
        {
            return GetRangeFunction(x).GetValue(x);
        }

        private SteadyFunction GetRangeFunction(double x)
        {
            // An x just outside the overall range is clamped to the first or last piece when very
            // close to that end. Any other outside x throws.
            if (!DefinedRangeX.Contains(x))
            {
                // simple x-axis has been trespassed likely from numerical errors. Clamp to minimum or maximum.
                if (x.IsVeryCloseTo(DefinedRangeX.Minimum))
                {
                    return _ranges.FirstOrDefault().Function;
                }
                if (x.IsVeryCloseTo(DefinedRangeX.Maximum))
                {
                    return _ranges.LastOrDefault().Function;
                }
                throw new InvalidOperationException("x = {0} is outside of defined range {1}".FormatInvariant(x, DefinedRangeX));
            }

            // With pieces [0,2) and [2,5] (last), x = 2 goes to the second piece and x = 5 is
            // still accepted by the last.
            var range = _ranges.FirstOrDefault(r => r.Contains(x));

            currentRange.Value = range;


            return range.Function;
        }

        public void Dispose()
        {
            currentRange?.Dispose();
        }

        #endregion Helper


        #region sub classes

        // Convenience class
        public class Range
        {
            #region Constructor

            /// <summary>
            /// The constructor is internal, so only this assembly creates pieces; Define is the
            /// intended way to add them.
            /// </summary>
            internal Range(double lowerX, SteadyFunction function)
            {
                LowerX = lowerX;
                Function = function;
            }

            #endregion Constructor


            #region Properties

            public SteadyFunction Function { get; internal set; }

            public double LowerX { get; internal set; }

            public double UpperX { get; internal set; }

            /// <summary>
            /// A new ValueRange is built on each call from the current bounds, so later bound
            /// changes show up here.
            /// </summary>
            public ValueRange DefinedRangeX => new ValueRange(LowerX, UpperX);

            public bool IsLast { get; internal set; }

            #endregion Properties


            #region Methods

            public bool Contains(double x)
            {
                // upper boundary is exclusive to avoid assigning it to two ranges but is included if its the end of the last range or very close
                if (x < LowerX && !LowerX.IsVeryCloseTo(x))
                {
                    return false;
                }
                if (x < UpperX)
                {
                    return true;
                }
                return IsLast && UpperX.IsVeryCloseTo(x);
            }

            #endregion Methods


            /// <summary>
            /// Prints the piece's function only; the bounds are printed by the outer ToString.
            /// </summary>
            public override string ToString()
            {
                return Function.ToString();
            }
        }

        #endregion sub classes
    }
}
