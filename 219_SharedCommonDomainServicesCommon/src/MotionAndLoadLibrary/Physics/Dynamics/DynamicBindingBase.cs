/*
 * Base for dynamics computed from other dynamics. It keeps a fixed time range and a rasterize info
 * taken from the source, which may be null. It supplies time slices in two modes and caches each
 * one separately. The fast mode returns the source's slices as they are. The complete mode adds
 * the times of this dynamic's own minimum and maximum, plus gap-filling times, so that derived
 * extrema between the source's slices are sampled too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    public abstract class DynamicBindingBase : PhysicalDynamics.DynamicData, IRasterizeInfo, IRenderInfo
    {
        /// <summary>
        /// The rasterize info of the source, or null when the source has none. It decides
        /// IsTimeSliced and where the slices come from.
        /// </summary>
        private IRasterizeInfo rasterizeInfo;
        /// <summary>
        /// Caches for the two slice modes. Each is filled on its first request and returned
        /// unchanged after that.
        /// </summary>
        private IEnumerable<double> timeSlicesSpeed;
        private IEnumerable<double> timeSlicesComplete;

        protected DynamicBindingBase(PhysicalDynamics container, Physical physical, ValueRange timeRange, IRasterizeInfo rasterizeInfo)
            : base(container, physical)
        {
            this.rasterizeInfo = rasterizeInfo;
            // The time range is fixed at construction and does not follow the source afterwards.
            TimeRange = timeRange;
        }

        public bool IsTimeSliced => rasterizeInfo != null && rasterizeInfo.IsTimeSliced;

        public IEnumerable<double> GetTimeSlices()
        {
            return GetTimeSlices(false);
        }

        public IEnumerable<double> GetTimeSlices(bool preferCompleteness)
        {
            // Each mode has its own cache, so asking for the fast slices never returns the
            // extended complete set, and the reverse.
            if (!preferCompleteness && timeSlicesSpeed != null)
            {
                return timeSlicesSpeed;
            }
            if (preferCompleteness && timeSlicesComplete != null)
            {
                return timeSlicesComplete;
            }

            IEnumerable<double> timeSlices;
            if (rasterizeInfo is not IRasterizeInfo dataSource)
            {
                if (rasterizeInfo is not DynamicConstant constantSource)
                {
                    throw new InvalidOperationException("source has no rasterize information");
                }

                return new List<double> { constantSource.TimeRange.Minimum, constantSource.TimeRange.Maximum };
            }

            // The source is asked in the same mode, so a complete request also gets the source's
            // complete slices.
            timeSlices = dataSource.GetTimeSlices(preferCompleteness);
            if (preferCompleteness)
            {
                // A SortedSet keeps the times ordered and drops duplicates, so an extremum that
                // falls on an existing slice adds nothing.
                SortedSet<double> timeSpan = new(timeSlices);

                // A golden-section search of this dynamic's own GetY over the time range, with a
                // tolerance of 1E-10, finds where the derived minimum lies. The same is done for
                // the maximum below.
                IDataPoint dataPoint = GoldenSectionSearch.FindMinimum(GetY, TimeRange, 1E-10);
                timeSpan.Add(dataPoint.X);

                dataPoint = GoldenSectionSearch.FindMaximum(GetY, TimeRange, 1E-10);
                timeSpan.Add(dataPoint.X);

                // Gaps are filled only when the set spans at least two distinct times, because a
                // single time gives no range to take an interval from.
                if (timeSpan.Count > 1)
                {
                    double timeInterval = Rasterizing.RasterizeSettings.GetTimeInterval(new ValueRange(timeSpan.Min, timeSpan.Max));

                    // Example: slices {0, 2, 4}, a minimum at 1.3 and a maximum at 4 give {0, 1.3,
                    // 2, 4} before the gap times are merged in.
                    timeSpan.UnionWith(FindGaps(timeSpan, timeInterval));
                }

                timeSlicesComplete = timeSpan;
                return timeSpan;
            }
            // The fast result is cached as the source returned it, with no copy made.
            timeSlicesSpeed = timeSlices;
            return timeSlices;
        }
    }
}
