/*
 * Wraps one source dynamic and passes each of its Y values through a single-argument conversion,
 * keeping the source's physical, time range and time axis. Reads of values, extrema and render
 * points go to the source and then through the GenericFunction built from the conversion delegate.
 * The time slices come from the base class, which is given the source as its rasterize info. The
 * conversion's X domain is set lazily, once, from the source's value range, before the value range
 * or the maximum is computed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    internal class DynamicBinding : DynamicBindingBase
    {
        private readonly IDynamicData sourceData;
        /// <summary>
        /// Wraps the conversion delegate so that its extrema over a closed X range can be asked
        /// for.
        /// </summary>
        private readonly GenericFunction convert;

        /// <summary>
        /// The source is passed to the base as IRasterizeInfo with "as", so a source without
        /// rasterize info gives the base a null, and the base then reports no time slicing.
        /// </summary>
        public DynamicBinding(PhysicalDynamics container, IDynamicData sourceData, Func<double, double> convertDelegate)
            : base(container, sourceData.Physical, sourceData.TimeRange, sourceData as IRasterizeInfo)
        {
            this.sourceData = sourceData;
            convert = new GenericFunction(convertDelegate);
        }

        [DebuggerStepThrough]
        public override double GetY(double inputX)
        {
            // The source is sampled at the same time value and only its result is converted, so
            // the time axis is never changed.
            return convert.GetValue(sourceData.GetY(inputX));
        }

        public override IDataPoint MaxMaximum
        {
            get
            {
                // Defines the conversion's domain as the source's value range, in case the
                // conversion object is asked for its own range later.
                EnsureSourceRange();
                if (sourceData is IExtremaInfo extremaInfo)
                {
                    IDataPoint maxPoint = extremaInfo.MaxMaximum;
                    IDataPoint minPoint = extremaInfo.MinMinimum;
                    // Only Y is converted; the time of the extremum stays the source's, taken from
                    // whichever source extremum converts to the larger value.
                    double yAtMax = convert.GetValue(maxPoint.Y);
                    double yAtMin = convert.GetValue(minPoint.Y);
                    // Example: the source maximum is (5, 2) and its minimum is (1, -3), with a
                    // squaring conversion; they convert to 4 and 9, so (1, 9) is returned.
                    return yAtMin > yAtMax ? new DataPoint(minPoint.X, yAtMin) : new DataPoint(maxPoint.X, yAtMax);
                }
                // Sources without extrema info cannot give a maximum, so this property throws
                // instead of sampling.
                throw new InvalidOperationException("source has no extrema info");
            }
        }

        public override IDataPoint MinMinimum
        {
            get
            {
                if (sourceData is IExtremaInfo extremaInfo)
                {
                    IDataPoint minPoint = extremaInfo.MinMinimum;
                    IDataPoint maxPoint = extremaInfo.MaxMaximum;
                    double yAtMin = convert.GetValue(minPoint.Y);
                    double yAtMax = convert.GetValue(maxPoint.Y);
                    // On a tie the point taken from the source minimum is kept.
                    return yAtMax < yAtMin ? new DataPoint(maxPoint.X, yAtMax) : new DataPoint(minPoint.X, yAtMin);
                }
                throw new InvalidOperationException("source has no extrema info");
            }
        }

        public override ValueRange ValueRange
        {
            get
            {
                EnsureSourceRange();
                // The range is the conversion's own extrema over the source's value range, not the
                // converted source extrema. For a squaring conversion over -3 to 2 this gives 0 to
                // 9.
                return new ValueRange(convert.MinMinimum.Y, convert.MaxMaximum.Y);
            }
        }

        private void EnsureSourceRange()
        {
            // The domain is set only while it is still open, so the source's value range is read
            // at most once for this purpose.
            if (!convert.DefinedRangeX.IsClosed)
            {
                convert.DefineRangeX(sourceData.ValueRange);
            }
        }

        internal override bool HasSlicingInfo
        {
            get
            {
                // A source that is itself dynamic data answers for itself. Other sources fall back
                // to their rasterize info, and anything else has no slicing info.
                if (sourceData is PhysicalDynamics.DynamicData dataSource)
                {
                    return dataSource.HasSlicingInfo;
                }
                if (sourceData is IRasterizeInfo rasterizeInfo)
                {
                    return rasterizeInfo.IsTimeSliced;
                }
                return false;
            }
        }

        public override IEnumerable<IDataPoint> GetRenderPoints(int maxCount)
        {
            if (sourceData is not IRenderInfo renderInfo)
            {
                throw new InvalidOperationException("source has no render information");
            }
            // The Select runs lazily, so the conversion is applied only when the caller enumerates
            // the points.
            return renderInfo.GetRenderPoints(maxCount).Select(p => new DataPoint(p.X, convert.GetValue(p.Y)));
        }

        public override string ToString()
        {
            return $"{base.ToString()} | DynamicBinding";
        }
    }
}
