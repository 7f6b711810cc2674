/*
 * Builds an absolute motor curve from a relative one by moving its falling part horizontally
 * instead of stretching every X. An edge X is found on the relative curve, and the voltage factor
 * (terminal voltage over main reference voltage, capped at the maximum shift factor) moves that
 * edge to a corrected position. Points before the edge keep their relative Y; points past it take
 * Y from the relative curve sampled at a position offset by the edge shift. A factor of at most 1
 * moves the falling part left and adds a vertical correction; a factor above 1 moves it right and
 * fills the gap with a constant Y. The public Create methods check input and choose reference
 * values, CreateCurve computes the shift points and picks the direction, and the result is derated
 * and fitted to the X bounds.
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
    /// this class represents the operation: Curve.CreateCurveShifted or Curve.RescaleCurveLeft
    /// </summary>
    public class ShiftingCurveBuilder : CurveBuilderBase, ICurveBuilder4Continuous, ICurveBuilder4Max, ICurveBuilder4VoltageLimit
    {
        private const bool CurveIsLocked = true; // hide functionality, since it is not used

        private double TerminalVoltage { get; }
        internal CurveBuilderInputData Input { get; }

        /// <summary>
        /// Chooses how the edge X is found: MAX_YValue fixes it at relative X 1, while any other
        /// value searches the points for the first drop in Y.
        /// </summary>
        private ShiftPoint ShiftPoint { get; }

        public ShiftingCurveBuilder(CurveBuilderInputData input, double terminalVoltage, ShiftPoint shiftPoint)
        {
            Input = input;
            TerminalVoltage = terminalVoltage;
            ShiftPoint = shiftPoint;
        }
        /// <summary>
        /// Carries the requested X range through the shifting helpers as one argument.
        /// </summary>
        private class Bounds
        {
            public Bounds(double lowerBoundX, double upperBoundX)
            {
                LowerBoundX = lowerBoundX;
                UpperBoundX = upperBoundX;
            }
            public double LowerBoundX { get; }
            public double UpperBoundX { get; }
        }

        private class ReferenceValues
        {
            public ReferenceValues(double refValX, double refValY)
            {
                RefValX = refValX;
                RefValY = refValY;
            }
            public double RefValX { get; }
            public double RefValY { get; }
        }

        /// <summary>
        /// Edge positions for one shift, filled once by GetShiftingPoints. They hold the relative
        /// and absolute edge before and after the voltage factor, the Y values there, and the X and
        /// Y differences between the corrected and the original edge.
        /// </summary>
        private class ShiftingPoints
        {
            public double EdgeXRel;       // relative Kante X-Koord.
            public double YEdgeXRel;      // relative Kante Y-Koord.
            public double EdgeX;          // absolute Kante X-Koord.
            public double YEdgeX;         // absolute Kante Y-Koord.
            public double EdgeXCorrRel;   // relative Kante X-Koord. corr.
            public double EdgeXCorr;      // absolute Kante X-Koord. corr.
            public double YEdgeXCorr;     // absolute Kante Y-Koord. corr.
            public double DiffEdgeXCorr;  // DiffEdgeXCorr corr.
            public double DiffEdgeYCorr;  // DiffEdgeYCorr corr.
       }

        public ICurve2DAccessor Build(double lowerBoundX, double upperBoundX, double edgeX, IDerater derater)
        {
            return CreateContinuousMotorCurve(lowerBoundX, upperBoundX, edgeX, derater);
        }

        ICurve2DAccessor ICurveBuilder4Max.Build(double lowerBoundX, double upperBoundX, IDerater derater)
        {
            return CreateMaxMotorCurve( lowerBoundX, upperBoundX, derater);
        }

        ICurve2DAccessor ICurveBuilder4VoltageLimit.Build(double lowerBoundX, double upperBoundX)
        {
            return CreateVoltageLimitCurve(lowerBoundX, upperBoundX);
        }

        public ICurve2DAccessor CreateContinuousMotorCurve(double lowerBoundX, double upperBoundX,
            double edgeX, IDerater derater)
        {
            var input = this.Input;
            // The continuous curve is only built when the derater has no horizontal factor. Any
            // value other than 1 raises NoValidCurveException before the curve itself is checked.
            if(!SignificanceDouble.IsEqual(derater.GetHorizontalDeratingFactor(), 1))
            {
                throw new NoValidCurveException("corrFactorHorizontal must be 1.0; horizontal shifting not allowed");
            }

            if (input.MainCurve?.RelativeCurve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }

            // Example: 460 V over 400 V gives 1.15; a maximum shift factor of 1.1 caps it at 1.1,
            // which selects the right shift in CreateCurve.
            var factorCurrent = this.TerminalVoltage / input.ReferenceVoltageMain.Value;
            if (SignificanceDouble.IsGreater(factorCurrent, input.MaxShiftFactor))
            {
                factorCurrent = input.MaxShiftFactor.Value;
            }

            return CreateCurve(
                input.MainCurve.RelativeCurve,
                new Bounds(lowerBoundX, upperBoundX),
                new ReferenceValues(input.MainCurve.ReferenceValue_X.Value, input.MainCurve.ReferenceValue_Y.Value),
                factorCurrent,
                edgeX,
                derater,
                true);
        }

        public ICurve2DAccessor CreateMaxMotorCurve(double lowerBoundX, double upperBoundX,
             IDerater derater)
        {
            var input = this.Input;
            if (input.MainCurve?.RelativeCurve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }

            var factorCurrent = this.TerminalVoltage / input.ReferenceVoltageMain.Value;
            if (SignificanceDouble.IsGreater(factorCurrent, input.MaxShiftFactor))
            {
                factorCurrent = input.MaxShiftFactor.Value;
            }

            // The maximum curve raises the reference Y by this factor, while the X movement still
            // comes only from the shift factor.
            var factor = input.Factor4ReferenceValue_Max_Y;

            return CreateCurve(
                input.MainCurve.RelativeCurve,
                new Bounds(lowerBoundX, upperBoundX),
                new ReferenceValues(input.MainCurve.ReferenceValue_X.Value, input.MainCurve.ReferenceValue_Y.Value * factor.Value),
                factorCurrent,
                null,
                derater ?? new EnvironmentalAdjustments.EmptyDerater(),
                false);
        }

        public ICurve2DAccessor CreateVoltageLimitCurve(double lowerBoundX, double upperBoundX)
        {
            var input = this.Input;
            // A missing relative curve yields null here instead of an exception.
            if (input.MainCurve?.RelativeCurve == null)
            {
                return null;
            }

            var factorCurrent = this.TerminalVoltage / input.ReferenceVoltageMain.Value;
            if (SignificanceDouble.IsGreater(factorCurrent, input.MaxShiftFactor))
            {
                factorCurrent = input.MaxShiftFactor.Value;
            }

            var factor = input.Factor4ReferenceValue_Max_Y;

            return CreateCurve(
                input.MainCurve.RelativeCurve,
                new Bounds(lowerBoundX, upperBoundX),
                new ReferenceValues(input.MainCurve.ReferenceValue_X.Value, input.MainCurve.ReferenceValue_Y.Value  * factor.Value), 
                factorCurrent,
                null,
                new EnvironmentalAdjustments.EmptyDerater(),
                false);
        }

        private Curve2D CreateCurve(
            CurveData2D curveValues,
            Bounds bounds,
            ReferenceValues refValues,
            double fU,
            double? edgeX,
            IDerater derater,
            bool isContinuous)
        {
            // Both checks run before any shifting, so an empty point list or a zero RefValX raises
            // NoValidCurveException.
            if (curveValues.CurvePoints == null || curveValues.CurvePoints.Count == 0)
            {
                throw new NoValidCurveException("No curve points available.");
            }

            if (SignificanceDouble.IsEqual(refValues.RefValX, 0))
            {
                throw new NoValidCurveException("No valid curve, because RefValX == 0");
            }

            var shiftingPoints = GetShiftingPoints(curveValues, refValues.RefValX, refValues.RefValY, fU);

            Curve2D curve;
            
            // A factor of exactly 1 takes the left branch, where both edge differences are 0, so
            // points keep their relative Y.
            if (fU <= 1)
            {
                curve = ShiftLeftByCuttingConstantFlow(curveValues, bounds, refValues, shiftingPoints);
            }
            else
            {
                curve = ShiftRightByExtendingConstantFlow(curveValues, bounds, refValues, shiftingPoints);
            }

            // Derating runs on the shifted curve before it is extended and cut to the bounds; an
            // explicit edge X is used if given, otherwise the first falling point.
            curve = derater.DerateCurve(curve, edgeX ?? curve.GetFirstFallingPointX(), isContinuous);

            curve = ExtendCurveToUpperBoundX(bounds.LowerBoundX, bounds.UpperBoundX, curve);
            curve = CutCurveToUpperBoundX(bounds.LowerBoundX, bounds.UpperBoundX, curve);
            return curve;
        }

        #region Shifting

        private ShiftingPoints GetShiftingPoints(CurveData2D curveValues, double refValX, double refValY, double fU)
        {
            // Example: an edge at relative 0.5 with RefValX 3000 and fU 0.8 gives EdgeXCorrRel
            // 0.4, EdgeX 1500, EdgeXCorr 1200 and DiffEdgeXCorr -300. With fU 1.2 the same edge
            // gives 0.6, 1800 and +300.
            var edgeXRel = CurveGetShiftPointRelativeX(curveValues);

            var edgeXCorrRel = edgeXRel * fU;

            var edgeX = edgeXRel * refValX;
            var edgeXCorr = edgeX * fU;

            var diffEdgeXCorr = edgeXCorr - edgeX;

            // --------------------

            var YEdgeXValues = CurveGetYFromX(curveValues, edgeXRel);
            var YEdgeXRel = YEdgeXValues.yValue;

            // Y is taken at the original and at the corrected relative edge and scaled by the
            // reference Y. Their difference, DiffEdgeYCorr, is the vertical correction the left
            // shift adds past the edge.
            var YEdgeX = refValY * YEdgeXRel;

            var YEdgeXCorrValues = CurveGetYFromX(curveValues, edgeXCorrRel);
            var YEdgeXCorrRel = YEdgeXCorrValues.yValue;

            var YEdgeXCorr = refValY * YEdgeXCorrRel;

            var diffEdgeYCorr = YEdgeXCorr - YEdgeX;

            return new ShiftingPoints
            {
                EdgeXRel = edgeXRel,
                YEdgeXRel = YEdgeXRel,
                EdgeX = edgeX,
                YEdgeX = YEdgeX,
                EdgeXCorrRel = edgeXCorrRel,
                EdgeXCorr = edgeXCorr,
                YEdgeXCorr = YEdgeXCorr,
                DiffEdgeXCorr = diffEdgeXCorr,
                DiffEdgeYCorr = diffEdgeYCorr
            };
        }

        /// <summary>
        /// Used when fU is at most 1. Each relative point goes to ShiftSinglePointLeft until it
        /// reports that building is done, and then one final point may be appended.
        /// </summary>
        private Curve2D ShiftLeftByCuttingConstantFlow(
            CurveData2D curveValues,
            Bounds bounds,
            ReferenceValues refValues,
            ShiftingPoints shiftingPoints)
        {
            var curve = new Curve2D();
            foreach (var point in curveValues.CurvePoints)
            {
                var shiftingDone = ShiftSinglePointLeft(
                    curveValues,
                    bounds,
                    refValues,
                    shiftingPoints,
                    point,
                    curve);
                if (shiftingDone)
                    break;
            }

            // check if X-Achse ist cutted, not only Y-Achse
            var relX = curveValues.CurvePoints[curveValues.CurvePoints.Count - 1].X +
                       shiftingPoints.DiffEdgeXCorr / refValues.RefValX;
            // relX is the last relative X moved by the edge shift; for DiffEdgeXCorr -300 and
            // RefValX 3000 it lies 0.1 to the left. The extra point is only added past the
            // corrected edge and beyond the largest X the loop reached, using the last point's Y
            // plus DiffEdgeYCorr.
            var relMax = curve.GetMaxX() / refValues.RefValX;
            if (SignificanceDouble.IsGreater(relX, shiftingPoints.EdgeXCorrRel) && SignificanceDouble.IsGreater(relX, relMax))
            {
                var value = CurveGetYFromX(
                    curveValues,
                    curveValues.CurvePoints[curveValues.CurvePoints.Count - 1].X);

                var stalledValue = value.success;
                var refValY = value.yValue;

                if (stalledValue)
                {
                    var xAbs = refValues.RefValX * relX;
                    var yAbs = refValues.RefValY * refValY + shiftingPoints.DiffEdgeYCorr;
                    curve.AddPoint(xAbs, yAbs, bounds.LowerBoundX, bounds.UpperBoundX, 1, 1);
                }
            }

            return curve;
        }

        /// <summary>
        /// Returns true to stop the caller's loop in three cases: the edge point makes AddPoint
        /// return true, this point does, or the relative curve has no Y at the sampled X.
        /// </summary>
        private bool ShiftSinglePointLeft(
            CurveData2D curveValues,
            Bounds bounds,
            ReferenceValues refValues,
            ShiftingPoints shiftingPoints,
            CurvePoint2D point,
            Curve2D curve)
        {
            var correctDiffEdgeYCorr = false;
            double newRelX;
            // Points up to the corrected edge are copied. Past it, Y is sampled at point.X minus
            // DiffEdgeXCorr/RefValX, which with a negative difference lies further right. Example:
            // a shift of -0.1 turns point 0.6 into a sample at 0.7.
            if (SignificanceDouble.IsLowerOrEqual(point.X, shiftingPoints.EdgeXCorrRel))
            {
                newRelX = point.X;
            }
            else
            {
                newRelX = point.X - shiftingPoints.DiffEdgeXCorr / refValues.RefValX;
                correctDiffEdgeYCorr = true;

                // Before the first point past the corrected edge, the edge itself (EdgeXCorr,
                // YEdgeXCorr) is inserted unless the curve already reaches that X.
                if (AddEdgePointIfNecessary(bounds.LowerBoundX, bounds.UpperBoundX, shiftingPoints.EdgeXCorr, shiftingPoints.YEdgeXCorr, curve))
                {
                    return true;
                }
            }

            // --------------------

            var values = CurveGetYFromX(curveValues, newRelX);

            var stalledValue = values.success;
            var refValY = values.yValue;

            if (!stalledValue)
            {
                return true;
            }

            // The output X stays at the original point's position; only Y comes from the shifted
            // sample. Past the edge, Y is raised by DiffEdgeYCorr. At X equal to EdgeXCorrRel, the
            // sample lands on the original edge, so the result equals YEdgeXCorr and joins the
            // inserted edge point.
            var xValue = refValues.RefValX * point.X;
            var yValue = refValues.RefValY * refValY;

            if (correctDiffEdgeYCorr)
            {
                yValue += shiftingPoints.DiffEdgeYCorr;
            }

            var exit = curve.AddPoint(xValue, yValue, bounds.LowerBoundX, bounds.UpperBoundX, 1, 1);

            return exit;
        }

        /// <summary>
        /// Used when fU is above 1; unlike the left shift, nothing is appended after the loop.
        /// </summary>
        private Curve2D ShiftRightByExtendingConstantFlow(
            CurveData2D curveValues,
            Bounds bounds,
            ReferenceValues refValues,
            ShiftingPoints shiftingPoints)
        {
            var curve = new Curve2D();
            foreach (var point in curveValues.CurvePoints)
            {
                var shiftingDone = ShiftSinglePointRight(
                    curveValues,
                    bounds,
                    refValues,
                    shiftingPoints,
                    point,
                    curve);
                if (shiftingDone)
                    break;
            }

            return curve;
        }

        private bool ShiftSinglePointRight(
            CurveData2D curveValues,
            Bounds bounds,
            ReferenceValues refValues,
            ShiftingPoints shiftingPoints,
            CurvePoint2D point,
            Curve2D curve)
        {
            bool fKonst = false;
            double newRelX = 0;

            // Three zones. Example: edge 0.5, fU 1.2 and RefValX 3000 give EdgeXCorrRel 0.6 and a
            // relative shift of 0.1. A point at 0.4 is copied, a point at 0.55 gets the constant
            // edge Y, and a point at 0.8 takes the Y sampled at 0.7.
            if (SignificanceDouble.IsLowerOrEqual(point.X, shiftingPoints.EdgeXRel))
            {
                newRelX = point.X;
            }
            else if (SignificanceDouble.IsLowerOrEqual(point.X, shiftingPoints.EdgeXCorrRel))
            {
                fKonst = true;

                // On entering the constant zone, the original edge (EdgeX, YEdgeX) is added first
                // if the curve has not reached it.
                if (AddEdgePointIfNecessary(bounds.LowerBoundX, bounds.UpperBoundX, shiftingPoints.EdgeX, shiftingPoints.YEdgeX, curve))
                {
                    return true;
                }
            }
            else
            {
                newRelX = (point.X - shiftingPoints.DiffEdgeXCorr / refValues.RefValX);

                // Past the corrected edge, the inserted point is (EdgeXCorr, YEdgeX), which ends
                // the flat segment at the original edge Y. Sampling here also lands on the
                // original edge, so no Y correction is needed in this direction.
                if (AddEdgePointIfNecessary(bounds.LowerBoundX, bounds.UpperBoundX, shiftingPoints.EdgeXCorr, shiftingPoints.YEdgeX, curve))
                {
                    return true;
                }
            }

            // --------------------

            double refValY;
            if (fKonst)
            {
                // The constant zone skips the lookup and reuses the relative edge Y, so it cannot
                // stop the loop through a failed lookup.
                refValY = shiftingPoints.YEdgeXRel;
            }
            else
            {
                var values = CurveGetYFromX(curveValues, newRelX);

                var stalledValue = values.success;
                refValY = values.yValue;

                if (!stalledValue)
                {
                    return true;
                }
            }

            // As in the left shift, X stays at the original point; only the sampled Y moves.
            var xValue = refValues.RefValX * point.X;
            var yValue = refValues.RefValY * refValY;

            var exit = curve.AddPoint(xValue, yValue, bounds.LowerBoundX, bounds.UpperBoundX, 1, 1);

            return exit;
        }

        /// <summary>
        /// Adds the edge point only while the curve's largest X is still below it, and passes on
        /// AddPoint's stop flag. Otherwise it returns false so shifting continues.
        /// </summary>
        private bool AddEdgePointIfNecessary(double lowerBoundX, double upperBoundX, double x, double y, Curve2D curve)
        {
            if (SignificanceDouble.IsLower(curve.GetMaxX(), x))
            {
                var exit = curve.AddPoint(x, y, lowerBoundX, upperBoundX, 1, 1);
                return exit;
            }

            return false;
        }

        /// <summary>
        /// As function GetMotorEdgeX in GfxMotorHCDiagramSingle.js
        /// </summary>
        internal double CurveGetShiftPointRelativeX(CurveData2D curve)
        {
            // With MAX_YValue the edge is relative X 1, whatever the points are.
            if (ShiftPoint == ShiftPoint.MAX_YValue)
            {
                return 1;
            }

            // Scans from an implicit start at (0, 0) for the first point whose Y is lower than the
            // one before, and takes the earlier point's X. Example: (0, 1), (0.5, 1), (0.8, 0.7)
            // gives 0.5.
            var last = new CurvePoint2D(0, 0);
            double edgeX = 0;
            foreach (var now in curve.CurvePoints)
            {
                if (SignificanceDouble.IsLower(now.Y, last.Y))
                {
                    edgeX = last.X;
                    break;
                }

                last = now;
            }

            // If Y never falls, or the drop follows a point at X 0 or below, edgeX is not above 0
            // and relative X 1 is used instead.
            if (SignificanceDouble.IsGreater(edgeX, 0))
            {
                return edgeX;
            }

            return 1;
        }
        #endregion
    }
}
