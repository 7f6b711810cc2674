/*
 * Turns a list of sampled points into a continuous function by interpolating between neighbours,
 * with x outside the sampled span passed through SnapTo against the nearer end. The constructor
 * fills a DataPointCollection, calls CleanDuplicates, hands Interpolate to Initialize as the
 * evaluator and sets the defined range to the data's span. Every later member reads that one
 * collection. Solving, extrema and raster positions work directly on the stored points, while the
 * integral and derivative are built from them as new functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Discretes
{
    public class DiscreteFunction : PointsFunction
    {
        private DataPointCollection data;

        public DiscreteFunction(IEnumerable<IDataPoint> points)
        {
            this.data = new DataPointCollection(points);
            // CleanDuplicates runs before DefineRangeX reads RangeX from the same collection.
            this.data.CleanDuplicates();
            this.Initialize(this.Interpolate);
            this.DefineRangeX(this.data.RangeX);
        }

        public override IEnumerable<IDataPoint> Points => this.data;

        /// <summary>
        /// Each neighbour pair becomes a straight line through its two points, solved for y only
        /// within that pair's x span. The first hit of each segment is kept if it also lies in
        /// rangeX, so hits come out in segment order.
        /// </summary>
        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            List<IDataPoint> result = new List<IDataPoint>();
            for (int i = 0; i < this.data.Count - 1; i++)
            {
                IDataPoint left = this.data[i];
                IDataPoint right = this.data[i + 1];

                var linearFunction = LinearFunction.Create(left, right);
                var target = linearFunction.Resolve(y, new ValueRange(left.X, right.X)).FirstOrDefault();
                if (target != null && rangeX.Contains(target.X))
                {
                    result.Add(target);
                }
            }

            return result;
        }

        public override SteadyFunction CreateIndefiniteIntegral()
        {
            return new IntegratedDiscreteFunction(this.data);
        }

        /// <summary>
        /// Only the collection-wide MinMinimum or MaxMaximum is checked. If its X falls outside
        /// rangeX, the result is null; no other point inside the range is searched.
        /// </summary>
        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            if (extremaType == ExtremaType.Minimum && rangeX.Contains(this.data.MinMinimum.X))
            {
                return this.data.MinMinimum;
            }
            else if (extremaType == ExtremaType.Maximum && rangeX.Contains(this.data.MaxMaximum.X))
            {
                return this.data.MaxMaximum;
            }

            return null;
        }

        /// <summary>
        /// Raster positions are the sample x values themselves, in stored order, limited to rangeX.
        /// </summary>
        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            return this.data.Select(p => p.X).Where(x => rangeX.Contains(x));
        }

        /// <summary>
        /// Each segment's slope is stored at its left x, giving one point fewer than the data. For
        /// example, (0,0),(2,4),(3,4) gives (0,2),(2,0), read as a step function up to the defined
        /// maximum.
        /// </summary>
        protected override SteadyFunction CreateDerivative()
        {
            int c = this.data.Count;
            var points = new List<IDataPoint>(c - 1);
            IDataPoint prev = this.data[0];
            for (int i = 1; i < c; i++)
            {
                var point = this.data[i];
                double y = (point.Y - prev.Y) / (point.X - prev.X);
                points.Add(new DataPoint(prev.X, y));
                prev = point;
            }

            return new StepFunction(points, DefinedRangeX.Maximum);
        }

        /// <summary>
        /// An x above or below the data's span is passed through SnapTo against that bound before
        /// interpolating. An x inside the span goes straight to the collection.
        /// </summary>
        private double Interpolate(double x)
        {
            // Realisation of snapping
            if (x > this.data.RangeX.Maximum)
            {
                return this.data.Interpolate(x.SnapTo(this.data.RangeX.Maximum));
            }

            if (x < this.data.RangeX.Minimum)
            {
                return this.data.Interpolate(x.SnapTo(this.data.RangeX.Minimum));
            }

            return this.data.Interpolate(x);
        }
    }
}
