/*
 * Builds a torque-constant curve for synchronous motors, mapping torque to torque per current (kT
 * = T/I) from two operating points and a maximum point. CreateTorqueConstantCurve validates the
 * input and then picks straight segments between those points, or adds extra points between points
 * 1 and 2 that follow a quadratic kT law. Below point 1, kT is held flat from zero torque.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.CurrentCalculations
{
    public class CurrentCurveProviderForSyncMotorsInput
    {
        public double TorquePoint1 { get; }
        public double CurrentPoint1 { get; }
        public double TorquePoint2 { get; }
        public double CurrentPoint2 { get; }
        public double MaxTorque { get; }
        public double MaxCurrent { get; }
        public CurrentInterpolationType InterpolationType { get; }

        public CurrentCurveProviderForSyncMotorsInput(double torquePoint1, double currentPoint1, double torquePoint2, double currentPoint2, double maxTorque, double maxCurrent, CurrentInterpolationType interpolationType)
        {
            TorquePoint1 = torquePoint1;
            CurrentPoint1 = currentPoint1;
            TorquePoint2 = torquePoint2;
            CurrentPoint2 = currentPoint2;
            MaxTorque = maxTorque;
            MaxCurrent = maxCurrent;
            InterpolationType = interpolationType;
        }
    }

    public static class CurrentCurveProviderForSyncMotors
    {
        /// <summary>
        /// Returns null for null input, non-positive currents, a non-positive TorquePoint1, or a
        /// TorquePoint2 not above TorquePoint1. Any interpolation type other than Linear takes the
        /// quadratic path.
        /// </summary>
        public static ICurve2DAccessor? CreateTorqueConstantCurve(CurrentCurveProviderForSyncMotorsInput input)
        {
            if (input == null)
                return null;

            if (Double.IsLowerOrEqual(input.CurrentPoint1, 0) || Double.IsLowerOrEqual(input.CurrentPoint2, 0) || Double.IsLowerOrEqual(input.MaxCurrent, 0) ||
                    Double.IsLowerOrEqual(input.MaxCurrent, 0) || Double.IsLowerOrEqual(input.TorquePoint1, 0) || Double.IsLowerOrEqual(input.TorquePoint2, input.TorquePoint1))
                return null;

            return input.InterpolationType == CurrentInterpolationType.Linear ? BuildCurrentCurveLinear(input) : BuildCurrentCurveQuadratic(input);
        }

        // compare with C10M_BuildCurrentCurve_Base
        internal static Curve2D BuildCurrentCurveLinear(CurrentCurveProviderForSyncMotorsInput input)
        {
            var curveBaseZeroCurrent = input.TorquePoint1 / input.CurrentPoint1;
            var curveBaseTorqueCurrentPoint2 = input.TorquePoint2 / input.CurrentPoint2;
            var curveBaseMaxTorqueCurrent = input.MaxTorque / input.MaxCurrent;
            var curveBaseTorqueConstant = new Curve2D();
            curveBaseTorqueConstant.AddPoint(0, curveBaseZeroCurrent);
            curveBaseTorqueConstant.AddPoint(input.TorquePoint1, curveBaseZeroCurrent);
            curveBaseTorqueConstant.AddPoint(input.TorquePoint2, curveBaseTorqueCurrentPoint2);

            // The maximum point is added only when MaxTorque lies above TorquePoint2.
            if (Double.IsGreater(input.MaxTorque, input.TorquePoint2))
                curveBaseTorqueConstant.AddPoint(input.MaxTorque, curveBaseMaxTorqueCurrent);

            return curveBaseTorqueConstant;
        }

        // compare with C10M_BuildCurrentCurveQuadratic_Base
        internal static Curve2D BuildCurrentCurveQuadratic(CurrentCurveProviderForSyncMotorsInput input)
        {
            var curveBaseZeroCurrent = input.TorquePoint1 / input.CurrentPoint1;
            var curveBaseTorqueCurrentPoint2 = input.TorquePoint2 / input.CurrentPoint2;
            var curveBaseMaxTorqueCurrent = input.MaxTorque / input.MaxCurrent;

            var curveBaseTorqueConstant = new Curve2D();
            curveBaseTorqueConstant.AddPoint(0, curveBaseZeroCurrent);
            curveBaseTorqueConstant.AddPoint(input.TorquePoint1, curveBaseZeroCurrent);
            AddQuadraticInterpolatedPoints(curveBaseTorqueConstant, input.TorquePoint1, input.CurrentPoint1, input.TorquePoint2, input.CurrentPoint2);
            curveBaseTorqueConstant.AddPoint(input.TorquePoint2, curveBaseTorqueCurrentPoint2);

            if (Double.IsGreater(input.MaxTorque, input.TorquePoint2))
                curveBaseTorqueConstant.AddPoint(input.MaxTorque, curveBaseMaxTorqueCurrent);

            return curveBaseTorqueConstant;
        }

        /// <summary>
        /// Steps the current from CurrentPoint1 towards CurrentPoint2 in ten equal increments of
        /// (CurrentPoint2 − CurrentPoint1)/11. The last sample sits at 10/11 of the span, so
        /// neither end point is repeated. Each sample adds (torque, torque/current), which is its
        /// kT.
        /// </summary>
        private static void AddQuadraticInterpolatedPoints(Curve2D curveBaseTorqueBuildingCurrent, double inputTorquePoint1, double inputCurrentPoint1, double inputTorquePoint2, double inputCurrentPoint2)
        {
            var numberOfPointsToCalculateQuadratic = (inputCurrentPoint2 - inputCurrentPoint1) / 11;

            var currentCurrent = inputCurrentPoint1;

            for (var i = 0; i < 10; i++)
            {
                currentCurrent += numberOfPointsToCalculateQuadratic;

                var currentTorque = CalculateQuadraticTorqueForCurrent(inputTorquePoint1, inputCurrentPoint1, inputTorquePoint2, inputCurrentPoint2, currentCurrent);

                curveBaseTorqueBuildingCurrent.AddPoint(currentTorque, currentTorque / currentCurrent);
            }
        }

        /// <summary>
        /// kT(I) = kT1·(1 + (kT2/kT1 − 1)·((I − I1)/(I2 − I1))²), which equals kT1 at I1 and kT2 at
        /// I2; the returned torque is kT(I)·I. Example: T1 10, I1 5 (kT1 2), T2 36, I2 20 (kT2
        /// 1.8). The first sample, I ≈ 6.364, has a squared ratio of 1/121, giving kT ≈ 1.9983 and
        /// torque ≈ 12.72.
        /// </summary>
        private static double CalculateQuadraticTorqueForCurrent(double inputTorquePoint1, double inputCurrentPoint1, double inputTorquePoint2, double inputCurrentPoint2, double currentCurrent)
        {
            var quadraticInterpolationTorqueConstant = 1 + (inputTorquePoint2 / inputCurrentPoint2 / (inputTorquePoint1 / inputCurrentPoint1) - 1) * (SZMath.Pow2(currentCurrent - inputCurrentPoint1) / SZMath.Pow2(inputCurrentPoint2 - inputCurrentPoint1));

            return inputTorquePoint1 / inputCurrentPoint1 * quadraticInterpolationTorqueConstant * currentCurrent;
        }
    }
}
