/*
 * Holds a single value for the whole time range of its container. Every query is answered from
 * that value and the container's current time range, so the time range changes whenever the
 * container's does. The extrema, render points and time slices all reduce to the two ends of that
 * range.
 */
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    public class DynamicConstant : PhysicalDynamics.DynamicData, IRasterizeInfo, IRenderInfo
    {
        private double constantValue;

        public DynamicConstant(PhysicalDynamics container, Physical physical, double constantValue)
            : base(container, physical)
        {
            this.constantValue = constantValue;
        }

        public override ValueRange TimeRange
        {
            // Read from the container on each access, so the range is never stored here.
            get => Container.TimeRange;
            protected set => throw new System.NotImplementedException();
        }

        public override ValueRange ValueRange => new(constantValue, constantValue);

        /// <summary>
        /// Every time has the same value, so both extrema are reported at the start of the time
        /// range.
        /// </summary>
        public override IDataPoint MaxMaximum => new DataPoint(TimeRange.Minimum, constantValue);

        public override IDataPoint MinMinimum => new DataPoint(TimeRange.Minimum, constantValue);

        internal override bool HasSlicingInfo => false;

        public bool IsTimeSliced => false;

        public override double GetY(double inputX) =>
            constantValue;

        public override IEnumerable<IDataPoint> GetRenderPoints(int maxCount)
        {
            // Two points are enough to draw a flat line, so maxCount is ignored.
            return new[] { new DataPoint(TimeRange.Minimum, constantValue), new DataPoint(TimeRange.Maximum, constantValue) };
        }

        public override string ToString()
        {
            return base.ToString() + " | DynamicConstant: {0}".FormatInvariant(constantValue);
        }

        public IEnumerable<double> GetTimeSlices()
        {
            return GetTimeSlices(false);
        }

        /// <summary>
        /// The completeness flag makes no difference here. An undefined constant yields no slices
        /// at all, and any other value yields the two ends of the time range.
        /// </summary>
        public IEnumerable<double> GetTimeSlices(bool preferCompleteness)
        {
            if (constantValue.IsUndefined())
            {
                return new double[0];
            }
            return new double[] { TimeRange.Minimum, TimeRange.Maximum };
        }
    }
}
