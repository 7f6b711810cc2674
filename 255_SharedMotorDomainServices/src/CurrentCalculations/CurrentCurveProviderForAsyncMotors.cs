/*
 * Builds a torque-building current curve for induction motors from two operating points and a
 * maximum point. Each phase current is reduced to its torque-building part by removing the
 * magnetising current in quadrature, sqrt(I² − Im²). The curve then maps torque to that part,
 * starting at the origin. The input class only carries the seven optional values.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.CurrentCalculations
{
    public class CurrentCurveProviderForAsyncMotorsInput
    {
        public double? TorquePoint1 { get; }
        public double? CurrentPoint1 { get; }
        public double? TorquePoint2 { get; }
        public double? CurrentPoint2 { get; }
        public double? MaxTorque { get; }
        public double? MaxCurrent { get; }
        public double? CorrectedEffectiveMagnetisingCurrent { get; }

        public CurrentCurveProviderForAsyncMotorsInput(double? torquePoint1, double? currentPoint1, double? torquePoint2, double? currentPoint2, double? maxTorque, double? maxCurrent, double? correctedEffectiveMagnetisingCurrent)
        {
            TorquePoint1 = torquePoint1;
            CurrentPoint1 = currentPoint1;
            TorquePoint2 = torquePoint2;
            CurrentPoint2 = currentPoint2;
            MaxTorque = maxTorque;
            MaxCurrent = maxCurrent;
            CorrectedEffectiveMagnetisingCurrent = correctedEffectiveMagnetisingCurrent;
        }
    }

    public static class CurrentCurveProviderForAsyncMotors
    {
        /// <summary>
        /// Returns null when any input is missing, when a point current is below the magnetising
        /// current, when TorquePoint1 is not positive, or when TorquePoint2 does not exceed it.
        /// Example: CurrentPoint1 10 with magnetising current 6 gives sqrt(100 − 36) = 8 at
        /// TorquePoint1.
        /// </summary>
        public static ICurve2DAccessor? CreateTorqueBuildingCurrentCurve(CurrentCurveProviderForAsyncMotorsInput input)
        {
            if (input.TorquePoint1.HasValue == false || input.CurrentPoint1.HasValue == false ||
                input.TorquePoint2.HasValue == false || input.CurrentPoint2.HasValue == false ||
                input.MaxTorque.HasValue == false || input.MaxCurrent.HasValue == false || input.CorrectedEffectiveMagnetisingCurrent.HasValue == false)
            {
                return null;
            }

            var currentSquareDeltaPoint1 = Math.Pow(input.CurrentPoint1.Value, 2) - Math.Pow(input.CorrectedEffectiveMagnetisingCurrent.Value, 2);
            var currentSquareDeltaPoint2 = Math.Pow(input.CurrentPoint2.Value, 2) - Math.Pow(input.CorrectedEffectiveMagnetisingCurrent.Value, 2);
            var currentSquareDeltaMaxCurrent = Math.Pow(input.MaxCurrent.Value, 2) - Math.Pow(input.CorrectedEffectiveMagnetisingCurrent.Value, 2);

            if (Math.Sign(currentSquareDeltaPoint1) == -1 || Math.Sign(currentSquareDeltaPoint2) == -1 ||
                Double.IsLowerOrEqual(input.TorquePoint1.Value, 0.0) || Double.IsLowerOrEqual(input.TorquePoint2.Value, input.TorquePoint1.Value))
            {
                return null;
            }
            var torqueBuildingCurrentCurveBase = new Curve2D();
            var currentTorqueBuildingCurrentPoint1 = Math.Sqrt(currentSquareDeltaPoint1);
            var currentTorqueBuildingCurrentPoint2 = Math.Sqrt(currentSquareDeltaPoint2);
            var currentTorqueBuildingCurrentMaxi = Math.Sqrt(currentSquareDeltaMaxCurrent);

            torqueBuildingCurrentCurveBase.AddPoint(0.0, 0.0);
            torqueBuildingCurrentCurveBase.AddPoint(input.TorquePoint1.Value, currentTorqueBuildingCurrentPoint1);

            // The first segment is continued proportionally to 1.54 times point 1, but only when
            // that stays below TorquePoint2. With TorquePoint1 10, torque-building current 8 and
            // TorquePoint2 20, the point (15.4, 12.32) is inserted; with TorquePoint2 15 it is
            // not.
            if (Double.IsLower(input.TorquePoint1.Value * 1.54, input.TorquePoint2.Value))
            {
                torqueBuildingCurrentCurveBase.AddPoint(1.54 * input.TorquePoint1.Value, 1.54 * currentTorqueBuildingCurrentPoint1);
            }

            torqueBuildingCurrentCurveBase.AddPoint(input.TorquePoint2.Value, currentTorqueBuildingCurrentPoint2);

            // The maximum point is appended only beyond TorquePoint2, keeping points in rising
            // torque; otherwise the curve ends at point 2.
            if (Double.IsGreater(input.MaxTorque.Value, input.TorquePoint2.Value))
            {
                torqueBuildingCurrentCurveBase.AddPoint(input.MaxTorque.Value, currentTorqueBuildingCurrentMaxi);
            }
            return torqueBuildingCurrentCurveBase;
        }
    }
}
