using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Discretes
{
	/// <summary>
	/// Step function over discrete data points: between two points it holds the Y of the point at
	/// or before X, and it is undefined outside the defined X range.
	/// </summary>
	public class StepFunction : PointsFunction
	{
		DataPointCollection data;
		/// <summary>
		/// Index reached by the previous lookup; it lets sequential calls with nearby X values scan
		/// only a few points instead of the whole collection.
		/// </summary>
		int lastIndex;
		
		/// <summary>
		///	Creates a <see cref="StepFunction"/> with the given discrete <paramref name="points"/> and defined in the range
		/// from the X value of the first data point to the value given as <paramref name="maximumX"/>.<para/>
		/// The <paramref name="points"/> must be ordered with ascending values of X. For each X value the function will return the correspoding Y value.<para/>
		/// If there is no data point with this exact X value, it will return the Y value of the 
		/// previous data point.
		/// </summary>
		/// <param name="points">The data points.</param>
		/// <param name="maximumX">The maximum X value.</param>
		public StepFunction(IEnumerable<IDataPoint> points, double maximumX)
		{
			data = new DataPointCollection(points);
			// Duplicates are removed before the range is read, so each X maps to one Y value when
			// searching.
			data.CleanDuplicates();
			Initialize(Interpolate);
			// The range starts at the first point's X; maximumX may lie past the last point, so
			// the last Y value holds up to it.
			DefineRangeX(new ValueRange(data.RangeX.Minimum, maximumX));
		}
		
		/// <summary>
		/// Enumerates points twice, once here and once in the chained constructor, and needs at
		/// least one point.
		/// </summary>
		public StepFunction(IEnumerable<IDataPoint> points)
			: this(points, points.Last().X)
		{ }
		
		public override IEnumerable<IDataPoint> Points => data;

		/// <summary>
		/// Only exact matches of stored Y values are found; a Y lying between two steps gives no
		/// result.
		/// </summary>
		public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
		{
			return from p in data
			       where p.Y == y
			       where rangeX.Contains(p.X)
			       select p;
		}
		

		public override SteadyFunction CreateIndefiniteIntegral()
		{
			// No integral form is returned for a step function, so Integrate on it throws as well.
			throw new NotSupportedException();
		}

		public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
		{
			if (extremaType==ExtremaType.Minimum && rangeX.Contains(data.MinMinimum.X))
				return data.MinMinimum;
			if (extremaType==ExtremaType.Maximum && rangeX.Contains(data.MaxMaximum.X))
				return data.MaxMaximum;
			return null;
		}
		
		public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
		{
			return from x in this.data.Select(p => p.X)
				   where rangeX.Contains(x)
				   select x;
		}


		
		/// <summary>
		/// The derivative is taken as zero everywhere, ignoring the jumps between steps.
		/// </summary>
		protected override SteadyFunction CreateDerivative() => new Polynomials.ConstantFunction(0.0);
		
		double Interpolate(double x)
		{
			// Outside the defined range the result is NaN rather than an exception.
			if (!DefinedRangeX.Contains(x)) return Double.NaN;
			int toTheRightIndex = lastIndex;

			var toTheRightPoint = this.data[toTheRightIndex];
			// Scan forward from the cached index until a point at or beyond x is found; if that
			// point is strictly beyond x, step back one so the previous step applies.
			if (x >= toTheRightPoint.X)
			{
				while (toTheRightIndex < data.Count - 1)
				{
					toTheRightIndex++;
					var other = data[toTheRightIndex];
					if (other.X>=x)
					{
						if (other.X != x)
							toTheRightIndex--;
						break;
					}
				}
				// If no later point reaches x, the index stays on the last point, which covers the
				// extension up to maximumX.
				toTheRightPoint = this.data[toTheRightIndex];
			}
			else
			{
				// Scan backward to the nearest point with X at or below x. Since the range starts
				// at the first point's X, index 0 always satisfies this.
				while (toTheRightIndex > 0)
				{
					toTheRightIndex--;
					var other = data[toTheRightIndex];
					if (other.X <= x)
					{
						toTheRightPoint = other;
						break;
					}
				}
			}
			// The cached index is updated so the next call starts its search here.
			lastIndex = toTheRightIndex;
			return toTheRightPoint.Y;

		}
	}
}
