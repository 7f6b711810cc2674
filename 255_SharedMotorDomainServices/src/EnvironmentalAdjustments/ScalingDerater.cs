/*
 * Derates motor curves by scaling point coordinates with factors from DeraterBase, which uses the
 * derating curves, coolant temperature provider and altitude given at construction. The horizontal
 * factor applies only to synchronous motors and is 1 for every other technology. DerateCurve
 * scales X first, then Y, building a new curve on each pass.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments
{
    public class ScalingDerater : DeraterBase, IDerater
    {
        public MotorTechnology MotorTechnology { get; internal set; }

        public ScalingDerater(CurveData3D deratingCurveHorizontal, CurveData3D deratingCurveVertical,
            MotorTechnology motorTechnology, ICoolantTemperatureProvider tempProvider, int altitude) : base(deratingCurveHorizontal,
            deratingCurveVertical, tempProvider, altitude)
        {
            MotorTechnology = motorTechnology;
        }

        /// <summary>
        /// Example: a synchronous motor with a base factor of 0.9 returns 0.9, while any other
        /// technology returns 1.
        /// </summary>
        public double GetHorizontalDeratingFactor()
        {
            if (MotorTechnology.Synchron == MotorTechnology)
                return GetDeratingFactorHorizontal();

            return 1;
        }

        public double GetVerticalDeratingFactor()
        {
            return GetDeratingFactorVertical();
        }

        /// <summary>
        /// Non-continuous curves throw NoValidCurveException; continuous ones go through both
        /// scaling passes.
        /// </summary>
        public Curve2D DerateCurve(Curve2D curve, double edgeX, bool isContinuous)
        {
            if (!isContinuous)
            {
                throw new NoValidCurveException("Only continuous curves may be derated.");

            }

            return DerateCurve(curve);
        }

        /// <summary>
        /// Example: point (3000, 10) with factors 0.9 and 0.8 becomes (2700, 8).
        /// </summary>
        internal Curve2D DerateCurve(Curve2D curve)
        {
            var horizontalDeratedCurve = DerateCurveHorizontally(curve, GetHorizontalDeratingFactor());
            return DerateCurveVertically(horizontalDeratedCurve, GetVerticalDeratingFactor());
        }

        internal Curve2D DerateCurveHorizontally(Curve2D curve, double deratingFactor)
        {
            var newCurve = new Curve2D();
            foreach (var point in curve.GetPoints())
            {
                newCurve.AddPoint(point.X * deratingFactor, point.Y);
            }

            return newCurve;
        }

        internal Curve2D DerateCurveVertically(Curve2D curve, double deratingFactor)
        {
            var newCurve = new Curve2D();
            foreach (var point in curve.GetPoints())
            {
                newCurve.AddPoint(point.X, point.Y * deratingFactor);
            }

            return newCurve;
        }

    }
}
