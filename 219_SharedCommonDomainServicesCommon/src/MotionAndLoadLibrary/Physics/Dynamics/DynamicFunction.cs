/*
 * Presents a SteadyFunction as a dynamic over its container's time range. Values, extrema and time
 * slices are all asked of the function each time, for the range the container currently has.
 * Nothing is cached, so changing the container's range changes every result.
 */
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    /// <summary>
    /// Dynamics based on a given function e.g. mathematical or selected.
    /// </summary>
    public class DynamicFunction : PhysicalDynamics.DynamicData, IRasterizeInfo, IRenderInfo
    {
        public DynamicFunction(PhysicalDynamics physicalDynamics, Physical physical, SteadyFunction function)
            : base(physicalDynamics, physical)
        {
            // The function is set only here; its setter is private.
            Function = function;
        }

        public SteadyFunction Function { get; private set; }

        public override ValueRange ValueRange
        {
            get
            {
                // Each access runs two extremum searches over the current time range, and nothing
                // is kept between calls.
                double min = Function.GetExtremumInRange(ExtremaType.Minimum, TimeRange).Y;
                double max = Function.GetExtremumInRange(ExtremaType.Maximum, TimeRange).Y;
                return new ValueRange(min, max);
            }
        }

        public override ValueRange TimeRange
        {
            // Read from the container on each access, so the range is never stored here.
            get => Container.TimeRange;
            protected set => throw new System.NotImplementedException();
        }

        /// <summary>
        /// Always reported as sliced, because the function can always produce rasterize values for
        /// a range.
        /// </summary>
        public bool IsTimeSliced => true;

        internal override bool HasSlicingInfo => true;

        public override IDataPoint MaxMaximum => Function.GetExtremumInRange(ExtremaType.Maximum, TimeRange);

        public override IDataPoint MinMinimum => Function.GetExtremumInRange(ExtremaType.Minimum, TimeRange);

        /// <summary>
        /// Time is passed straight to the function, so values outside the time range are whatever
        /// the function returns there.
        /// </summary>
        public override double GetY(double inputX) => Function.GetValue(inputX);

        public override string ToString()
        {
            return "{0} | {1}".FormatInvariant(Physical, Function);
        }

        public IEnumerable<double> GetTimeSlices()
        {
            return GetTimeSlices(false);
        }

        /// <summary>
        /// The completeness flag is ignored; the function's rasterize values for the current time
        /// range are the slices in both modes.
        /// </summary>
        public IEnumerable<double> GetTimeSlices(bool preferCompleteness)
        {
            return Function.GetRasterizeValuesX(TimeRange);
        }
    }
}
