/*
 * Turns a relative motor curve into an absolute one. Each point's X is multiplied by the reference
 * X value times a voltage factor, and its Y by the reference Y value. The curve is then derated
 * and fitted to the requested X range. Each interface Build method forwards to one public Create
 * method, and those three all go through the private CreateCurve. The continuous curve uses a
 * factor of 1 and the caller's edge X. The maximum and voltage-limit curves divide the terminal
 * voltage by the main reference voltage, cap the result at the input's maximum shift factor, and
 * take the derating edge from the curve's first falling point.
 */
using System;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Siemens.Sizer.Significance;
using SignificanceDouble = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.CurveBuilding
{
    /// <summary>
    /// this class represents the operation: Curve.scaleCurve or Curve.CreateCurveScaledVoltage
    /// </summary>
    public class ScalingCurveBuilder : CurveBuilderBase, ICurveBuilder4Continuous, ICurveBuilder4Max, ICurveBuilder4VoltageLimit
    {
        /// <summary>
        /// Numerator of the voltage factor used by the maximum and voltage-limit curves; the
        /// continuous curve does not read it.
        /// </summary>
        private double TerminalVoltage { get; }
        internal CurveBuilderInputData Input { get; }

        public ScalingCurveBuilder(CurveBuilderInputData input, double terminalVoltage)
        {
            Input = input;
            TerminalVoltage = terminalVoltage;
        }

        public ICurve2DAccessor Build(double lowerBoundX, double upperBoundX, double edgeX, IDerater derater)
        {
            return CreateContinuousMotorCurve(lowerBoundX, upperBoundX, edgeX, derater);
        }

        ICurve2DAccessor ICurveBuilder4Max.Build(double lowerBoundX, double upperBoundX, IDerater derater)
        {
            return CreateMaxMotorCurve(lowerBoundX, upperBoundX, derater);
        }

        ICurve2DAccessor ICurveBuilder4VoltageLimit.Build(double lowerBoundX, double upperBoundX)
        {
            return CreateVoltageLimitCurve(lowerBoundX, upperBoundX);
        }

        /// <summary>
        /// Scales with factor 1, so X depends only on the reference X value, and the caller's
        /// derater is passed on unchanged.
        /// </summary>
        public ICurve2DAccessor CreateContinuousMotorCurve(double lowerBoundX, double upperBoundX, double edgeX,
            IDerater derater)
        {
            var input = this.Input;
            if (input.MainCurve?.RelativeCurve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }

            return CreateCurve(
                input.MainCurve.RelativeCurve,
                lowerBoundX,
                upperBoundX,
                input.MainCurve.ReferenceValue_X.Value,
                input.MainCurve.ReferenceValue_Y.Value,
                1,
                edgeX,
                derater,
                true);
        }

        /// <summary>
        /// A null derater is replaced by an EmptyDerater, and no edge X is passed, so derating uses
        /// the curve's first falling point.
        /// </summary>
        public ICurve2DAccessor CreateMaxMotorCurve(double lowerBoundX, double upperBoundX,
            IDerater derater)
        {
            var input = this.Input;
            if (input.MainCurve?.RelativeCurve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }

            // Example: a 460 V terminal voltage over a 400 V reference gives 1.15. With a maximum
            // shift factor of 1.1, the factor is capped at 1.1, so X values grow by at most 10 %.
            var factorCurrent = this.TerminalVoltage / input.ReferenceVoltageMain.Value;
            if (SignificanceDouble.IsGreater(factorCurrent, input.MaxShiftFactor))
            {
                factorCurrent = input.MaxShiftFactor.Value;
            }

            return CreateCurve(
                input.MainCurve.RelativeCurve,
                lowerBoundX,
                upperBoundX,
                input.MainCurve.ReferenceValue_X.Value,
                input.MainCurve.ReferenceValue_Y.Value,
                factorCurrent,
                null,
                derater ?? new EnvironmentalAdjustments.EmptyDerater(),
                false
                );
        }



        public ICurve2DAccessor CreateVoltageLimitCurve(double lowerBoundX, double upperBoundX)
        {
            var input = this.Input;
            // Unlike the other two curves, a missing relative curve yields null instead of
            // throwing, so callers must handle a null result.
            if (input.MainCurve?.RelativeCurve == null)
            {
                return null;
            }

            double factorCurrent = this.TerminalVoltage / input.ReferenceVoltageMain.Value;
            if (SignificanceDouble.IsGreater(factorCurrent, input.MaxShiftFactor))
            {
                factorCurrent = input.MaxShiftFactor.Value;
            }

            return CreateCurve(
                input.MainCurve.RelativeCurve,
                lowerBoundX,
                upperBoundX,
                input.MainCurve.ReferenceValue_X.Value,
                input.MainCurve.ReferenceValue_Y.Value,
                factorCurrent,
                null,
                new EnvironmentalAdjustments.EmptyDerater(),
                false
                );
        }

        private Curve2D CreateCurve(
            CurveData2D curveValues,
            double lowerBoundX,
            double upperBoundX,
            double refValX,
            double refValY,
            double fU,
            double? edgeX,
            IDerater derater,
            bool isContinuous)
        {
            // Both checks run before any point is built, so an empty point list or a zero
            // reference X raises NoValidCurveException.
            if (curveValues.CurvePoints == null || curveValues.CurvePoints.Count == 0)
            {
                throw new NoValidCurveException("No curve points available.");
            }

            if (SignificanceDouble.IsEqual(refValX, 0))
            {
                throw new NoValidCurveException("No valid curve, because refValX == 0");
            }

            var factRefValX = refValX * fU;
            var factRefValY = refValY;

            var curve = new Curve2D();
            var end = false;
            // Example: reference X 3000, fU 1.1, reference Y 200 and relative point (0.5, 0.9)
            // give (1650, 180). The loop ends as soon as AddPoint returns true, so later points
            // are not offered.
            for (var i = 0; i < curveValues.CurvePoints.Count && !end; i++)
            {
                var Xnew = curveValues.CurvePoints[i].X * factRefValX;
                var Ynew = curveValues.CurvePoints[i].Y * factRefValY;
                end = curve.AddPoint(Xnew, Ynew, lowerBoundX, upperBoundX, 1, 1);
            }

            // Derating runs on the scaled points before the curve is extended and then cut to the
            // bounds. An explicit edge X is used if given, otherwise the curve's first falling
            // point.
            curve = derater.DerateCurve(curve, edgeX ?? curve.GetFirstFallingPointX(), isContinuous);

            curve = ExtendCurveToUpperBoundX(lowerBoundX, upperBoundX, curve);
            curve = CutCurveToUpperBoundX(lowerBoundX, upperBoundX, curve);
            return curve;
        }
    }
}
