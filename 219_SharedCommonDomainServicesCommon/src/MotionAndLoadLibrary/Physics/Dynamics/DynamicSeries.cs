using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    /// <summary>
    /// A quantity given by points with linear interpolation between them.
    /// </summary>
    public class DynamicSeries : PhysicalDynamics.DynamicData, IRasterizeInfo, IRenderInfo
    {
        private DataPointCollection points;

        /// <summary>
        /// Draws its dynamics by a linear function between givens points (turning points).
        /// </summary>
        /// <param name="container">Logical container for physical dynamics.</param>
        /// <param name="physical">Physical addition enumeration.</param>
        public DynamicSeries(IPhysicalDynamics container, Physical physical)
            : this(container, physical, null)
        {
        }

        /// <summary>
        /// Draws its dynamics by a linear function between givens points (turning points).
        /// </summary>
        /// <param name="container">Logical container for physical dynamics.</param>
        /// <param name="physical">Physical addition enumeration.</param>
        /// <param name="points">Collection of discrete data points to roll along.</param>
        public DynamicSeries(IPhysicalDynamics container, Physical physical, IEnumerable<IDataPoint> points)
            : base(container, physical)
        {
            // A null point list gives an empty series through the first constructor.
            this.points = new DataPointCollection(points);

            // Points that cannot be read as one value per time are rejected.
            if (this.points.IsAmbiguous)
            {
                throw new System.ArgumentException("points must be unambiguous", nameof(points));
            }

            TimeRange = this.points.RangeX;
        }

        /// <summary>
        /// List of logical  turning points x containing discrete values y.
        /// </summary>
        public DataPointCollection Points => points;

        public override ValueRange ValueRange => points.RangeY;

        public override IDataPoint MaxMaximum => points.MaxMaximum;

        public override IDataPoint MinMinimum => points.MinMinimum;

        public bool IsTimeSliced => true;

        internal override bool HasSlicingInfo => true;

        /// <summary>
        /// Adds a data point to the current series.
        /// </summary>
        /// <param name="dataPoint">The data point.</param>
        public void Add(IDataPoint dataPoint)
        {
            points.Add(dataPoint);

            TimeRange = points.RangeX;

            // The container's time range is overwritten with this series' range, which also moves
            // constants and functions that read it.
            Container.TimeRange = TimeRange;
        }

        public override double GetY(double inputX)
        {
            return points.Interpolate(inputX);
        }

        public IEnumerable<double> GetTimeSlices()
        {
            return points.Select(p => p.X);
        }
        public IEnumerable<double> GetTimeSlices(bool preferCompleteness)
        {
            return GetTimeSlices();
        }

        public override IEnumerable<IDataPoint> GetRenderPoints(int maxCount)
        {
            // Every point is returned; maxCount is not applied.
            return points;
        }

        public override string ToString()
        {
            return base.ToString() + " | Series: {0}".FormatInvariant(points);
        }
    }
}
