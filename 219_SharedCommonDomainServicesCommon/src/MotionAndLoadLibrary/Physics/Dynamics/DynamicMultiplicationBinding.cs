/*
 * Scales one dynamic by a constant factor. Each query goes to the source and the result is
 * multiplied, with the source's time slices passed on unchanged. For a negative factor the roles
 * of minimum and maximum are swapped, so the extrema and range stay ordered. The time range is
 * copied from the source once, when the object is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    internal class DynamicMultiplicationBinding : PhysicalDynamics.DynamicData, IRasterizeInfo, IRenderInfo
    {
        private readonly PhysicalDynamics.DynamicData sourceData;
        private readonly double factor;

        public DynamicMultiplicationBinding(PhysicalDynamics container, IDynamicData sourceData, double factor)
            : base(container, sourceData.Physical)
        {
            // The cast throws when the source is not dynamic data, so such a source is rejected at
            // construction.
            this.sourceData = (PhysicalDynamics.DynamicData)sourceData;
            this.factor = factor;
            // The time range is copied once, so later changes to the source's range are not seen
            // here.
            TimeRange = sourceData.TimeRange;
        }

        public override ValueRange ValueRange
        {
            get
            {
                ValueRange valueRange = sourceData.ValueRange;
                // With a negative factor the bounds swap, e.g. range 1 to 4 times -2 gives -8 to
                // -2, so the scaled bounds are ordered.
                double first = factor * valueRange.Minimum;
                double second = factor * valueRange.Maximum;
                return new ValueRange(System.Math.Min(first, second), System.Math.Max(first, second));
            }
        }

        internal override bool HasSlicingInfo => sourceData.HasSlicingInfo;

        /// <summary>
        /// False when the source has no rasterize info, instead of throwing as GetTimeSlices does.
        /// </summary>
        public bool IsTimeSliced => sourceData is IRasterizeInfo rasterizeInfo && rasterizeInfo.IsTimeSliced;

        public IEnumerable<double> GetTimeSlices()
        {
            return GetTimeSlices(false);
        }

        public IEnumerable<double> GetTimeSlices(bool preferCompleteness)
        {
            if (sourceData is not IRasterizeInfo rasterizeInfo)
            {
                throw new InvalidOperationException("source has no rasterize info");
            }
            // Scaling does not move the time axis, so the source's slices are returned in either
            // mode.
            return rasterizeInfo.GetTimeSlices(preferCompleteness);
        }

        public override double GetY(double inputX)
        {
            return factor * sourceData.GetY(inputX);
        }

        public override IDataPoint MaxMaximum
        {
            get
            {
                if (sourceData is not IExtremaInfo extremaInfo)
                {
                    throw new InvalidOperationException("source data has no extrema info");
                }
                // With a factor of zero the source maximum is taken and its Y becomes 0.
                IDataPoint dataPoint = factor < 0 ? extremaInfo.MinMinimum : extremaInfo.MaxMaximum;
                // A negative factor turns the source minimum into the highest value, so it is
                // returned as the maximum.
                return new DataPoint(dataPoint.X, factor * dataPoint.Y);
            }
        }

        public override IDataPoint MinMinimum
        {
            get
            {
                if (sourceData is not IExtremaInfo extremaInfo)
                {
                    throw new InvalidOperationException("source data has no extrema info");
                }
                // Example: a factor of -2 with source extrema (1, 1) and (3, 4) selects the
                // maximum, giving (3, -8).
                IDataPoint dataPoint = factor < 0 ? extremaInfo.MaxMaximum : extremaInfo.MinMinimum;
                return new DataPoint(dataPoint.X, factor * dataPoint.Y);
            }
        }

        public override IEnumerable<IDataPoint> GetRenderPoints(int maxCount)
        {
            if (sourceData is IRenderInfo renderInfo)
            {
                // Only Y is scaled, lazily, as the caller enumerates the points.
                return renderInfo.GetRenderPoints(maxCount).Select(p => new DataPoint(p.X, factor * p.Y));
            }
            // Sources without render info fall back to the base class rendering of this object.
            return base.GetRenderPoints(maxCount);
        }
    }
}
