using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Operators;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Transformations;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base {

	/// <summary>
	/// Base class for comparable functions
	/// </summary>
	public abstract class SteadyFunction : UnaryFunction<double, double>, IExtremaInfo
	{
		/// <summary>
		/// Per extremum type, indexed by the ExtremaType value: the last range asked for and its
		/// result, reused when the same range is asked again.
		/// </summary>
		ValueRange[] lastRangeExtremum = new ValueRange[2];
		IDataPoint[] lastPointExtremum = new IDataPoint[2];
		IDataPoint minMinimum, maxMaximum;
		IEnumerable<IDataPoint> zeroes;
		SteadyFunction derivative;

		public abstract IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX);

		public abstract IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX);

		protected abstract SteadyFunction CreateDerivative();

		public abstract SteadyFunction CreateIndefiniteIntegral();

		public abstract IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX);
		
		/// <summary>
		/// Creates a new function
		/// </summary>
		protected SteadyFunction()
		{
			// Until a range is defined, every X is taken as valid.
			this.DefinedRangeX = ValueRange.Infinity;
			for (int i = 0; i < lastRangeExtremum.Length; i++)
				lastRangeExtremum[i] = ValueRange.Infinity;
		}

        /// <summary>
        /// Gets the range on the x axis the function is defined for. Outside of this interval the result of
        /// <see cref="SteadyFunction.GetValue"/> may not be well defined. Calling <see cref="SteadyFunction.GetValue"/> with
        /// a value inside this interval will always yield a good result (unless an exception occurs or it is
        /// interupted by the application).
        /// </summary>
        /// <value>
        /// The defined range x.
        /// </value>
        public ValueRange DefinedRangeX { get; private set; }
		
		/// <summary>
		/// Defines the range to be the one of the <paramref name="source"/>.
		/// </summary>
		public SteadyFunction DefineRangeX(SteadyFunction source)
		{
			if (source == null) throw new ArgumentNullException("source");
			return DefineRangeX(source.DefinedRangeX);
		}
		
		

		public bool SnapLastYValuesToZero { get; set; }

		

		/// <summary>
		/// Defines the range of the related x-axis.
		/// </summary>
		public virtual SteadyFunction DefineRangeX(ValueRange rangeX)
		{
			// Cached zeroes and global extrema depend on the range and are dropped. The per-range
			// extremum cache and the derivative are kept.
			this.DefinedRangeX = rangeX;
			this.zeroes = null;
			this.maxMaximum = null;
			this.minMinimum = null;
			return this;
		}

		public IDataPoint MinMinimum
		{
			get
			{
				if (minMinimum == null)
					minMinimum = GetExtremum(ExtremaType.Minimum);
					
				return minMinimum;
			}
		}
		
		public IDataPoint MaxMaximum
		{
			get
			{
				if (maxMaximum == null)
					maxMaximum = GetExtremum(ExtremaType.Maximum);

				return maxMaximum;
			}
		}
		
		public virtual IDataPoint GetExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
		{          
			// The cache is hit only when the range is equal to the last one asked for this
			// extremum type.
			if (lastPointExtremum[(int)extremaType] != null && lastRangeExtremum[(int)extremaType] == rangeX)
				return lastPointExtremum[(int)extremaType];
			
			// Avoid trying to get a solution if the range is empty or undefined
			if (rangeX == ValueRange.Empty || Double.IsNaN(rangeX.Minimum) || Double.IsNaN(rangeX.Maximum))
			{
				throw new ArgumentOutOfRangeException("rangeX", "Invalid range: "+ rangeX.ToString());
			}
			
			if (extremaType != ExtremaType.Minimum && extremaType != ExtremaType.Maximum)
				throw new NotImplementedException("only min/max implemented");
            
			var optimizedResult = FindExtremumInRange(extremaType, rangeX);
            
			// The search may miss the range boundaries, so finite bounds are also evaluated as
			// candidates.
			var minP = Double.IsInfinity(rangeX.Minimum) ? null : GetPoint(rangeX.Minimum);
			var maxP = Double.IsInfinity(rangeX.Maximum) ? null : GetPoint(rangeX.Maximum); 
            
			// The search may return null; at least one boundary candidate is needed, otherwise
			// First throws.
			var points = new[] {optimizedResult, minP, maxP}.Where(c => c != null);

			IDataPoint best;
			switch (extremaType)
			{
				case ExtremaType.Minimum:
					best = points.OrderBy(c => c.Y).First();
					break;
				case ExtremaType.Maximum:
					best = points.OrderByDescending(c => c.Y).First();
					break;
				default:
					return null;
			}
			// Both coordinates are snapped to zero, so values very close to zero come back as
			// exact zeros.
			var bestSafedTo0 = new DataPoint(best.X.SnapToZero(), best.Y.SnapToZero());
            this.lastRangeExtremum[(int)extremaType] = rangeX;
            this.lastPointExtremum[(int)extremaType] = bestSafedTo0;

            return bestSafedTo0;
		}
		
		public IDataPoint GetExtremum(ExtremaType extremaType)
		{
			return GetExtremumInRange(extremaType, DefinedRangeX);
		}
		
		public IEnumerable<IDataPoint> Zeroes
		{
			get
			{
				if (zeroes == null)
					zeroes = FindZeroesInRange(DefinedRangeX);
				return zeroes;
			}
		}
		
		
		public virtual IEnumerable<IDataPoint> FindZeroesInRange(ValueRange rangeX)
		{
			return Resolve(0, rangeX);
		}
		
		
		public SteadyFunction Derivative
		{
			get
			{
				if (derivative == null)
					derivative = CreateDerivative().DefineRangeX(DefinedRangeX);
				
				return derivative;
			}
		}
		
		
        /// <summary>
        /// Creates an indefinite integral of the current instance.
        /// The constant of integration is calculated such that the resulting function
        /// yields y = 0 for the given <paramref name="lowerX"/>.
		/// Also, the result is defined for exactly the range of the current instance.
        /// </summary>
        /// <param name="lowerX">The x boundary of the integration.</param>
        public SteadyFunction Integrate(double lowerX)
        {
            // The lower limit must lie in the defined range, since the integral is shifted to give
            // zero there.
            if (!DefinedRangeX.Contains(lowerX))
                throw new ArgumentOutOfRangeException("lowerX");

            var integral = CreateIndefiniteIntegral().DefineRangeX(DefinedRangeX);
            
            // Example: if the antiderivative gives 3 at lowerX, it is shifted down by 3 so that it
            // gives 0 there.
            double valueToShiftDown = integral.GetValue(lowerX);
            return integral.Translate(0, -valueToShiftDown).DefineRangeX(this);
        }
        
		

		/// <summary>
		/// Adds to this function another one.
		/// The resulting function's X range will be the intersection of both functions';
		/// that is, it will be undefined outside of it.
		/// </summary>
		/// <param name="other">The function to add to this one.</param>
		public SteadyFunction Add(SteadyFunction other)
		{
			if (other == null) throw new ArgumentNullException("other");
			
			return AddFunction.Create(this, other);
		}
		
		
		/// <summary>
		/// Translates the function horizontally by <paramref name="dx"/> and vertically by <paramref name="dy"/>.
		/// </summary>
		/// <param name="dx">translation in horizontal direction </param>
		/// <param name="dy">translation in vertical direction </param>
		public SteadyFunction Translate(double dx, double dy = 0)
		{
			if (dx.IsUndefined()) throw new ArgumentException("dx is undefined", "dx");
			if (dy.IsUndefined()) throw new ArgumentException("dy is undefined", "dy");
			
			
			// Shifts that are nearly zero return this same instance, not a copy.
			if (dy.IsVeryCloseTo(0) && dx.IsVeryCloseTo(0))
				return this;
				
			return GetGenericTranslate(dx, dy) ?? new TranslateFunction(this, dx, dy);
		}
		
		/// <summary>
		/// Scales the function both horizontally and vertically by factors of <paramref name="sx"/> and <paramref name="sy"/>.
		/// The function will be defined only in the intersecting range between the original and the scaled one.
		/// </summary>
		/// <param name="sx">horizontal scale factor </param>
		/// <param name="sy">vertical scale factor </param>
		public SteadyFunction Scale(double sx, double sy)
		{
			if (sx.IsUndefined()) throw new ArgumentException("sx is undefined", "sx");
			if (sy.IsUndefined()) throw new ArgumentException("sy is undefined", "sy");
			
			
			// A vertical scale near zero flattens the function to the constant 0 over the scaled
			// range.
			if (sy.IsVeryCloseTo(0))
				return new ConstantFunction(0).DefineRangeX(ScaleRangeX(DefinedRangeX, sx));
			
			// Factors near one return this same instance.
			if (sx.IsVeryCloseTo(1) && sy.IsVeryCloseTo(1))
				return this;
				
			return GetGenericScale(sx, sy) ?? new ScaleFunction(this, sx, sy);
		}
		
		
		/// <summary>
		/// Example: range [1, 4] scaled by 2 becomes [2, 8]; a negative factor gives a range with
		/// minimum above maximum.
		/// </summary>
		protected internal ValueRange ScaleRangeX(ValueRange range, double scaleX)
		{
			return new ValueRange(range.Minimum * scaleX, range.Maximum* scaleX);
		}
		
		protected internal ValueRange TranslateRangeX(ValueRange range, double translateX)
		{
			return new ValueRange(range.Minimum + translateX, range.Maximum + translateX);
		}
		
		
		protected internal IDataPoint ScaleDataPoint(IDataPoint dataPoint, double scaleX, double scaleY)
		{
			return new DataPoint(ScaleXValue(dataPoint.X, scaleX),
			                     dataPoint.Y * scaleY);
		}

		protected internal double ScaleXValue(double xValue, double scaleX)
		{
			return FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(xValue * scaleX);
		}
		
		
		/// <summary>
		/// Subclasses can return a direct translated form; null falls back to a wrapping
		/// TranslateFunction.
		/// </summary>
		protected virtual SteadyFunction GetGenericTranslate(double dx, double dy)
		{
			return null;
		}
		
		protected virtual SteadyFunction GetGenericScale(double sx, double sy)
		{
			return null;
		}
		
		public virtual IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX, int count)
		{
			return this.GetRasterizeValuesX(rangeX);
		}


		/// <summary>
		/// Gets the point of the related function with the X value of <paramref name="xValue"/>.
		/// </summary>
		public IDataPoint GetPoint(double xValue)
		{
			return new DataPoint(xValue, GetValue(xValue));
		}


		public override double GetValue(double valueIn)
		{
			var valueOut = base.GetValue(valueIn);

			// Only at the maximum X of a finite range is the value snapped to zero, to clear
			// rounding residue at the end of a profile.
			if (SnapLastYValuesToZero)
			{
				var xMax = Double.NaN;
				try
				{
					xMax = this.DefinedRangeX.Maximum;

					if (!Double.IsInfinity(xMax) && valueIn.IsVeryCloseTo(xMax))
					{
						valueOut = valueOut.SnapToZero();
					}
				}
				catch (MathException mex)
				{
					// A MathException from reading the range is traced, and the value not yet
					// snapped is returned.
					this.TraceError(mex, "x value not defined. xValue {0}   xMax {1}", valueIn, xMax);
				}
			}
			
			return valueOut;
		}


		public IEnumerable<IDataPoint> Slice(ValueRange rangeX, int numSlices)
		{
			var xValues = rangeX.Slice(numSlices);
			// numSlices must not exceed the number of values that rangeX.Slice returns.
			var dataPoints = new IDataPoint[numSlices];

			for (int i = 0; i < numSlices; i++)
			{
				dataPoints[i] = GetPoint(xValues[i]);
			}
			return dataPoints;
		}
	}
}
