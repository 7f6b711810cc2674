using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Trigonometrics
{
    /// <summary>
    /// Sine or cosine with unit amplitude and period 2π. It can optionally be negated.
    /// </summary>
    public class CoSinusFunction : SteadyFunction
    {
        // hack until Math.PI is available...
        const double PI = 3.14159265358979323846;


        // readonly 
        readonly bool isSinus;
        readonly bool inverted;


        #region Constructors

        public CoSinusFunction(bool isSinus)
            : this(isSinus, false)
        { }

        /// <summary>
        /// An inverted function returns the negated sine or cosine. Negation does not change where
        /// the zeroes are.
        /// </summary>
        public CoSinusFunction(bool isSinus, bool inverted)
            : base()
        {
            this.isSinus = isSinus;
            this.inverted = inverted;
            if (!inverted)
            {
                if (isSinus)
                {
                    Initialize(System.Math.Sin);
                }
                else
                {
                    Initialize(System.Math.Cos);
                }
            }
            else
            {
                if (isSinus)
                {
                    Initialize(x => -System.Math.Sin(x));
                }
                else
                {
                    Initialize(x => -System.Math.Cos(x));
                }
            }
        }

        #endregion Constructors


        #region Properties

        #endregion Properties


        #region Methods

        public override string ToString()
        {
            return "{0}{1}".FormatInvariant(inverted ? "-" : string.Empty, isSinus ? "sin" : "cos");
        }

        public override IEnumerable<IDataPoint> FindZeroesInRange(ValueRange rangeX)
        {
            if (!rangeX.IsClosed)
            {
                throw new ArgumentOutOfRangeException(nameof(rangeX), "range must be closed for zeroes");
            }


            var zeroes = new List<IDataPoint>();
            const double halfWavelength = PI;
            // Cosine zeroes are sine zeroes shifted by π/2. Shifting rangeX.Minimum lets one
            // formula handle both.
            double phaseShift = isSinus ? 0 : -PI / 2;
            var x = rangeX.Minimum + phaseShift;
            // This is the first multiple of π at or above the shifted minimum, then shifted back.
            // For cos on [0, 4], x = 0 + π/2, which gives π/2, then 3π/2, and the loop stops
            // before 5π/2.
            var zeroX = halfWavelength * System.Math.Ceiling(x / halfWavelength) - phaseShift;
            while (zeroX <= rangeX.Maximum)
            {
                zeroes.Add(new DataPoint(zeroX, 0.0));
                zeroX += halfWavelength;
            }

            return zeroes;
        }

        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            // check unresolvable constellations
            if (y < -1.0 || y > 1.0)
            {
                return new IDataPoint[0];
            }
            if (!rangeX.IsClosed)
            {
                throw new ArgumentOutOfRangeException(nameof(rangeX), "range must be closed for resolving Co-/Sinus");
            }

            // handle zeroes
            if (y.IsVeryCloseTo(0))
            {
                return FindZeroesInRange(rangeX);
            }

            // Comparisons use the value of the plain sine or cosine. An inverted function reaches
            // y where the plain one reaches -y.
            var ey = inverted ? -1.0 : 1;

            // handle peaks
            var mey = ey * y;
            // At a peak the two solutions in each period merge into one, so peaks are handled as
            // extrema plus full periods instead of with asin or acos.
            if (mey.IsVeryCloseTo(-1))
            {
                var resolvedValues = new List<IDataPoint>();
                var min = FindExtremumInRange(inverted ? ExtremaType.Maximum : ExtremaType.Minimum, rangeX);
                if (min == null)
                {
                    return new IDataPoint[0];
                }

                resolvedValues.Add(min);

                for (double x = min.X + 2 * System.Math.PI; x <= rangeX.Maximum; x += 2 * System.Math.PI)
                {
                    resolvedValues.Add(new DataPoint(x, ey * -1.0));
                }
                return resolvedValues;
            }

            if (mey.IsVeryCloseTo(1))
            {
                var resolvedValues = new List<IDataPoint>();
                var max = FindExtremumInRange(inverted ? ExtremaType.Minimum : ExtremaType.Maximum, rangeX);
                if (max == null)
                {
                    return new IDataPoint[0];
                }

                resolvedValues.Add(max);

                for (double x = max.X + 2 * System.Math.PI; x <= rangeX.Maximum; x += 2 * System.Math.PI)
                {
                    resolvedValues.Add(new DataPoint(x, ey * 1.0));
                }
                return resolvedValues;
            }

            return isSinus ? ResolveSinus(y, rangeX) : ResolveCosinus(y, rangeX);
        }

        public override SteadyFunction CreateIndefiniteIntegral()
        {
            var isNuSinus = !isSinus;
            // The integral of sin is -cos and the integral of cos is sin. The inverted flag flips
            // only when the result is a cosine.
            var isNuInverted = isNuSinus ? inverted : !inverted;
            return new CoSinusFunction(isNuSinus, isNuInverted);
        }

        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            bool isPositive;
            bool shiftQuarter;
            switch (extremaType)
            {
                case ExtremaType.Minimum:
                    if (!rangeX.IsClosed)
                    {
                        // An open range has no finite extremum position, so only the extreme value
                        // is returned with a NaN x.
                        return new DataPoint(double.NaN, -1);
                    }
                    isPositive = false;
                    shiftQuarter = false;
                    break;
                case ExtremaType.Maximum:
                    if (!rangeX.IsClosed)
                    {
                        return new DataPoint(double.NaN, 1);
                    }
                    isPositive = true;
                    shiftQuarter = true;
                    break;
                default:
                    return null;
            }
            if (inverted)
            {
                // Negation swaps where minima and maxima fall.
                shiftQuarter = !shiftQuarter;
            }
            var wavelength = 2 * System.Math.PI;
            double phaseShift = isSinus ? 0 : PI / 2;
            if (shiftQuarter)
            {
                phaseShift -= PI / 2;
            }
            else
            {
                phaseShift -= 3.0 * PI / 2.0;
            }
            var x = rangeX.Minimum + phaseShift;
            // This is the first peak at or after rangeX.Minimum, one per 2π. If no peak falls
            // inside the range, null is returned.
            var extremumX = wavelength * System.Math.Ceiling(x / wavelength) - phaseShift;
            if (!rangeX.Contains(extremumX))
            {
                return null;
            }
            return new DataPoint(extremumX, isPositive ? 1 : -1);
        }

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            // Samples are about 30 per x unit, with at least 10, so short ranges still give a
            // smooth curve.
            int count = (int)System.Math.Max(rangeX.Width * 30, 10);
            return GenericFunctionAlgorithms.GetRasterizeValuesX(this, rangeX, count);
        }

        #endregion Methods


        #region Functions

        protected override SteadyFunction CreateDerivative()
        {
            var isNuSinus = !isSinus;
            // The derivative of sin is cos and the derivative of cos is -sin. The inverted flag
            // flips only when the result is a sine.
            var isNuInverted = isNuSinus ? !inverted : inverted;
            return new CoSinusFunction(isNuSinus, isNuInverted);
        }

        private IEnumerable<IDataPoint> ResolveSinus(double y, ValueRange rangeX)
        {
            var points = new List<IDataPoint>();

            var ey = inverted ? -1.0 : 1.0;

            // calculate initial value
            var my = ey * y;

            // calculate resolution at first occurence rounded down until zero 
            var x0 = System.Math.Floor(rangeX.Minimum / (2 * System.Math.PI)) * (2 * System.Math.PI);
            // The range is moved so it starts within [0, 2π). Solutions are found there and
            // shifted back by x0 when stored.
            var shiftedRange = rangeX.Translate(-x0);

            // inital solution
            var asinMy = System.Math.Asin(my);
            // Solutions lie at π/2 ± delta in each period, alternating sides. The sign toggles,
            // and the period count grows on each return to the minus side.
            var delta = System.Math.Abs(0.5 * System.Math.PI - asinMy);
            var currentValue = asinMy;

            var sign = -1;
            var peakCount = 0;
            if (currentValue < shiftedRange.Minimum)
            {
                // try to fetch some waves from the back to start within the range. But not more than the first solution and special cases that need special solving
                do
                {
                    sign *= -1;
                    if (sign == -1)
                    {
                        peakCount++;
                    }
                    currentValue = 0.5 * System.Math.PI + peakCount * (2 * PI) + sign * delta;

                } while (currentValue < shiftedRange.Minimum);
            }

            // normalize
            while (shiftedRange.Contains(currentValue))
            {
                // store value
                points.Add(new DataPoint(currentValue + x0, y));

                // calculate next value
                sign *= -1;
                if (sign == -1)
                {
                    peakCount++;
                }
                currentValue = 0.5 * System.Math.PI + peakCount * (2 * PI) + sign * delta;
                if (currentValue.IsVeryCloseTo(shiftedRange.Maximum))
                {
                    // in this this case the result will be discarded by the while loop due to the exclusive nature of ValueRange
                    // but due to floating point errors this can happen and missing it leads to the function range limit being taken making the value count 1 too low
                    // instead set it to the maximal end of the range and let the loop handle it
                    currentValue = shiftedRange.Maximum;
                }
            }

            return points;
        }

        private IEnumerable<IDataPoint> ResolveCosinus(double y, ValueRange rangeX)
        {
            var points = new List<IDataPoint>();

            var ey = inverted ? -1.0 : 1.0;

            // calculate initial value
            var my = ey * y;

            // calculate resolution at first occurence rounded down until zero 
            var x0 = System.Math.Floor(rangeX.Minimum / (2 * System.Math.PI)) * (2 * System.Math.PI);

            // shift range to be usable
            var shiftedRange = rangeX.Translate(-x0);

            // inital solution
            var acosMy = System.Math.Acos(my);
            // Cosine solutions lie at π ± delta per period, where delta is π minus acos. If the
            // shifted range starts past the first solution, the search starts on the second
            // solution.
            var delta = System.Math.Abs(PI - acosMy);
            var upStart = shiftedRange.Minimum <= acosMy;
            var currentValue = upStart ? acosMy : PI + delta;
            var sign = upStart ? -1d : 1d;
            var peakCount = 0;
            if (!upStart && currentValue < shiftedRange.Minimum)
            {
                // in this case we would get values smaller than the range, since we are going downwards first. So start the next local peak at first.
                sign = -1;
                peakCount++;
                currentValue = PI + peakCount * (2 * PI) + sign * delta;
            }

            // normalize
            while (shiftedRange.Contains(currentValue))
            {
                // store value
                points.Add(new DataPoint(currentValue + x0, y));

                // calculated next value in a way that at least ~half a wavelength (~(PI) is distance in x.
                sign *= -1;
                if (sign == -1)
                {
                    peakCount++;
                }
                currentValue = PI + peakCount * (2 * PI) + sign * delta;
                if (currentValue.IsVeryCloseTo(shiftedRange.Maximum))
                {
                    // in this this case the result will be discarded by the while loop due to the exclusive nature of ValueRange
                    // but due to floating point errors this can happen and missing it leads to the function range limit being taken making the value count 1 too low
                    // instead set it to the maximal end of the range and let the loop handle it
                    currentValue = shiftedRange.Maximum;
                }
            }

            return points;
        }

        #endregion Functions
    }
}
