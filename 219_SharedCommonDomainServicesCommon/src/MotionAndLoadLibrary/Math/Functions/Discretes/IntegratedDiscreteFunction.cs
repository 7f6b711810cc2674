/*
 * Builds the running integral of a point set as another point-based function, using the trapezoid
 * rule between neighbours and starting from zero at the first point. The points are integrated in
 * a static helper while the base constructor arguments are evaluated, so the base class
 * interpolates and solves over the integrated values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Discretes
{
    internal class IntegratedDiscreteFunction : DiscreteFunction
    {
        private DataPointCollection sourcePoints;

        public IntegratedDiscreteFunction(DataPointCollection sourcePoints)
            : base(IntegrateDiscretePoints(sourcePoints))
        {
            this.sourcePoints = sourcePoints;
        }

        private static IEnumerable<IDataPoint> IntegrateDiscretePoints(IEnumerable<IDataPoint> sourcePoints)
        {
            var integratedPoints = new List<IDataPoint>(sourcePoints.Count());

            double pointA = 0;
            // An empty source throws InvalidOperationException from First.
            IDataPoint prevPoint = sourcePoints.First();
            integratedPoints.Add(new DataPoint(prevPoint.X, 0));
            foreach (IDataPoint point in sourcePoints.Skip(1))
            {
                double deltaX = point.X - prevPoint.X;
                double deltaY = point.Y - prevPoint.Y;
                // Trapezoid step: deltaX times the mean of the two y values. For example, (0,2) to
                // (2,4) adds 2 * (2 + 1) = 6, giving the point (2, 6).
                pointA += deltaX * (prevPoint.Y + deltaY / 2.0);
                integratedPoints.Add(new DataPoint(point.X, pointA));
                prevPoint = point;
            }

            return integratedPoints;
        }
    }
}
