using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments
{
    public class ClippingDerater : DeraterBase, IDerater
    {
        /// <summary>
        /// This derater is to be used for motors that must not be derated by environmental influences.
        /// Instead, the curves are clipped as soon as the torque would exceed the rated torque for given environmental influences. 
        /// </summary>
        /// <param name="tempProvider"> Temperature provider to get related temperature values </param>
        /// <param name="deratingCurveHorizontal"> Torque curve to derate </param>
        /// <param name="deratingCurveVertical"> Torque curve to derate </param>
        public ClippingDerater(CurveData3D deratingCurveHorizontal, CurveData3D deratingCurveVertical, ICoolantTemperatureProvider tempProvider, int altitude) : base(deratingCurveHorizontal, deratingCurveVertical, tempProvider, altitude)
        { }

        public double GetHorizontalDeratingFactor() => 1;
        public double GetVerticalDeratingFactor() => GetDeratingFactorVertical();

        #region Derating methods

        /// <summary>
        /// Derate a continuous curve.
        /// </summary>
        /// <param name="curve"> Curve to derate</param>
        /// <exception cref="NoValidCurveException">If curve is not continuous</exception>
        public Curve2D DerateCurve(Curve2D curve, double edgeX, bool isContinuous)
        {
            if (!isContinuous)
                throw new NoValidCurveException("Only continuous curves may be derated.");
            return DerateCurve(curve);
        }

        /// <summary>
        /// Derate a curve.  
        /// </summary>
        /// <param name="curve"> Curve to derate </param>
        /// <returns> Derated curve</returns>
        internal Curve2D DerateCurve(Curve2D curve)
        {
            Curve2D derated = DerateCurveHorizontally(curve);
            return DerateCurveVertically(derated, GetVerticalDeratingFactor());
        }

        internal Curve2D DerateCurveHorizontally(Curve2D curve)
        {
            // This derater only derates vertically
            return curve;
        }

        internal Curve2D DerateCurveVertically(Curve2D curve, double deratingFactor)
        {
            // The cap is the curve's own peak times the factor, not a fixed rating. With a peak of
            // 100 and a factor of 0.9, the cap is 90. A factor of 1 or more leaves every point
            // unchanged.
            double newMaxY = curve.GetMaxY() * deratingFactor;
            Curve2D derated = new Curve2D();
            List<CurvePoint2D> points = curve.GetPoints();

            for (int i = 0; i < points.Count; i++)
            {
                // Points strictly above the cap are dropped and replaced by cap-level points.
                // Points exactly at the cap are kept as they are.
                if (Compare.Double.IsGreater(points[i].Y, newMaxY))
                {
                    // An end point above the cap keeps its X at cap height, so the clipped curve
                    // spans the same X range.
                    if (i == 0) // Point is outside of bounds and no left point exists
                    {
                        derated.AddPoint(points[i].X, newMaxY);
                    }
                    // A left neighbour that is also above the cap, or exactly on it, needs no
                    // crossing point.
                    if (i > 0 && Compare.Double.IsLower(points[i - 1].Y, newMaxY)) // Left point exists but has no intersection yet
                    {
                        // Y values are passed as the interpolation input to find the X where the
                        // segment reaches the cap. For (0, 80) to (10, 120) with a cap of 90, X is
                        // 2.5.
                        double intersectionX = SZMath.Interpolate_Linear(points[i - 1].Y, points[i - 1].X, points[i].Y, points[i].X, newMaxY);
                        derated.AddPoint(intersectionX, newMaxY);
                    }
                    // A lone peak gets both crossings, left first, so the points stay ordered by
                    // X.
                    if (i < points.Count - 1 && Compare.Double.IsLower(points[i + 1].Y, newMaxY)) // Right point exists but has no intersection yet
                    {
                        double intersectionX = SZMath.Interpolate_Linear(points[i].Y, points[i].X, points[i + 1].Y, points[i + 1].X, newMaxY);
                        derated.AddPoint(intersectionX, newMaxY);
                    }
                    if (i == points.Count - 1) // Point is outside of bounds and no right point exists
                    {
                        derated.AddPoint(points[i].X, newMaxY);
                    }
                }
                else
                {
                    derated.AddPoint(points[i].X, points[i].Y);
                }
            }
            return derated;
        }

        #endregion
    }
}
