/*
 * Wraps an arbitrary delegate as a SteadyFunction and hands root finding, extremum search,
 * value-range scanning and differentiation to the static GenericFunctionAlgorithms helpers, each
 * time passing itself as the function to evaluate. SliceCount, set to 100 in the constructor,
 * controls how finely Resolve and GetRasterizeValuesX divide the X range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions
{
  public class GenericFunction : SteadyFunction
  {
    public const int DefaultSliceCount = 100;

    public GenericFunction(Func<double, double> function)
    {
      this.Initialize(function);
      // Set after Initialize. Callers may change it later, because Resolve and GetRasterizeValuesX
      // read it on each call.
      this.SliceCount = DefaultSliceCount;
    }

    public int SliceCount { get; set; }

    public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
    {
      return GenericFunctionAlgorithms.FindTargetsInRange(this, y, rangeX, this.SliceCount);
    }

    /// <summary>
    /// Find extrema in range.
    /// </summary>
    /// <param name="extremaType">Find the minimum, maximum or something worse.</param>
    /// <param name="rangeX">Restrict seach to this range.</param>
    /// <returns>The point with the extremum.</returns>
    public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
    {
      return GenericFunctionAlgorithms.FindExtremumInRange(this, extremaType, rangeX);
    }

    /// <summary>
    /// Not an override. initialSlices and precision go to ScanValueRange unchanged, and it fills
    /// both out parameters.
    /// </summary>
    public ValueRange GetValueRange(ValueRange rangeX, int initialSlices, double precision, out IDataPoint minMinimum, out IDataPoint maxMaximum)
    {
      return GenericFunctionAlgorithms.ScanValueRange(this, rangeX, initialSlices, precision, out minMinimum, out maxMaximum);
    }

    public override SteadyFunction CreateIndefiniteIntegral()
    {
      // Always throws, so callers needing an integral cannot use this function type.
      throw new NotSupportedException();
    }

    public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
    {
      // Uses the base class Slice with SliceCount and returns only the X coordinates of the sliced
      // points.
      return Slice(rangeX, this.SliceCount).Select(p => p.X);
    }

    protected override SteadyFunction CreateDerivative()
    {
      return GenericFunctionAlgorithms.CreateDerivative(this);
    }
  }
}
