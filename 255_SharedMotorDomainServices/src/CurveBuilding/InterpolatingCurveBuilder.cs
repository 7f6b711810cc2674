/*
 * Builds an absolute motor curve for a terminal voltage by linear interpolation between two
 * relative characteristic curves measured at two reference voltages. Each Build/Create method
 * reads the curve pair, reference values and voltages from Input, checks that both curves share
 * reference X and Y, computes the voltage factor fU and hands off to CreateCurve. CreateCurve
 * validates the numbers, then either samples X and blends Y (InterpolateCurveY) or samples Y and
 * blends X (InterpolateCurveX). It finally derates, extends and cuts the result. ValueComparer
 * supplies the tolerance-based ordering used to merge Y samples.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.CurveBuilding
{
    /// <summary>
    /// Orders doubles with the tolerance comparisons of the aliased Double helper and returns 0 for
    /// values that helper treats as equal, so a SortedSet using it keeps only the first of two
    /// near-equal values.
    /// </summary>
    public class ValueComparer : IComparer<double>
    {
        public int Compare(double x, double y)
        {
            if (Double.IsLower(x, y))
            {
                return -1;
            }

            return Double.IsGreater(x, y)
                    ? 1
                    : 0;
        }
    }

    /// <summary>
    /// The max and voltage-limit Build methods are explicit interface implementations, so they are
    /// reachable only through ICurveBuilder4Max and ICurveBuilder4VoltageLimit.
    /// </summary>
    public class InterpolatingCurveBuilder : CurveBuilderBase, ICurveBuilder4Continuous, ICurveBuilder, ICurveBuilder4Max, ICurveBuilder4VoltageLimit
    {
        private double TerminalVoltage { get; }
        internal CurveBuilderInputData Input { get; }
        private CurveData MainCurveData { get; }
        private CurveData? SecondaryCurveData { get; }
        private readonly InterpolationDirection _interpolationDirection;

        public InterpolatingCurveBuilder(CurveData mainCurveData, CurveData? secondaryCurveData, double terminalVoltage, InterpolationDirection interpolationDirection)
        {
            this.MainCurveData = mainCurveData;
            this.SecondaryCurveData = secondaryCurveData;
            this.TerminalVoltage = terminalVoltage;
            this._interpolationDirection = interpolationDirection;
        }

        /// <summary>
        /// Input supplies the curves, reference voltages and interpolation direction read by every
        /// Create method and by CreateCurve; terminalVoltage is the voltage the result is built
        /// for.
        /// </summary>
        public InterpolatingCurveBuilder(CurveBuilderInputData input, double terminalVoltage)
        {
            this.TerminalVoltage = terminalVoltage;
            this.Input = input;
        }

        /// <summary>
        /// The public Build produces the continuous curve.
        /// </summary>
        public ICurve2DAccessor Build(double lowerBoundX, double upperBoundX, double edgeX, IDerater derater)
        {
            return CreateContinuousMotorCurve(lowerBoundX, upperBoundX, edgeX, derater);
        }

        ICurve2DAccessor ICurveBuilder4Max.Build(double lowerBoundX, double upperBoundX, IDerater? derater)
        {
            return CreateMaxMotorCurve(lowerBoundX, upperBoundX, derater);
        }

        ICurve2DAccessor? ICurveBuilder4VoltageLimit.Build(double lowerBoundX, double upperBoundX)
        {
            return CreateVoltageLimitCurve(lowerBoundX, upperBoundX);
        }

        public ICurve2DAccessor CreateContinuousMotorCurve(double lowerBoundX, double upperBoundX, double edgeX, IDerater derater)
        {
            MotorRelativeCharacteristicCurve? mainMotorCurve = this.Input.MainCurve;
            MotorRelativeCharacteristicCurve? secondaryMotorCurve = this.Input.SecondaryCurve;

            // Both relative curves are required, since the result always blends the two.
            if (mainMotorCurve?.RelativeCurve == null || secondaryMotorCurve?.RelativeCurve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }

            // One pair of reference values scales both curves, so the two must agree within
            // tolerance.
            if (!Double.IsEqual(mainMotorCurve.ReferenceValue_X.Value, secondaryMotorCurve.ReferenceValue_X.Value)
                    || !Double.IsEqual(mainMotorCurve.ReferenceValue_Y.Value, secondaryMotorCurve.ReferenceValue_Y.Value))
            {
                throw new NoValidCurveException("No curve available.");
            }

            // fU is 0 at the main reference voltage and 1 at the secondary one: main 400,
            // secondary 480 and terminal 440 give (440-400)/(480-400) = 0.5. Equal reference
            // voltages make it infinite or NaN, which CreateCurve rejects.
            var factorU = (this.TerminalVoltage - Input.ReferenceVoltageMain.Value) / (Input.ReferenceVoltageSecondary!.Value.Value - Input.ReferenceVoltageMain.Value);

            // Continuous curves keep the unscaled reference Y, use the caller's edgeX and derater,
            // and pass isContinuous true.
            return CreateCurve(
                    mainMotorCurve.RelativeCurve,
                    secondaryMotorCurve.RelativeCurve,
                    lowerBoundX,
                    upperBoundX,
                    mainMotorCurve.ReferenceValue_X.Value,
                    mainMotorCurve.ReferenceValue_Y.Value,
                    factorU,
                    edgeX,
                    derater,
                    true);
        }

        public ICurve2DAccessor CreateMaxMotorCurve(double lowerBoundX, double upperBoundX, IDerater? derater)
        {
            var mainMotorCurve = this.Input.MainCurve;
            var secondaryMotorCurve = this.Input.SecondaryCurve;

            if (mainMotorCurve?.RelativeCurve == null || secondaryMotorCurve?.RelativeCurve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }

            if (!Double.IsEqual(mainMotorCurve.ReferenceValue_X.Value, secondaryMotorCurve.ReferenceValue_X.Value)
                    || !Double.IsEqual(mainMotorCurve.ReferenceValue_Y.Value, secondaryMotorCurve.ReferenceValue_Y.Value))
            {
                throw new NoValidCurveException("No curve available.");
            }

            var factorU = (this.TerminalVoltage - Input.ReferenceVoltageMain.Value) / (Input.ReferenceVoltageSecondary!.Value.Value - Input.ReferenceVoltageMain.Value);
            // The max curve scales reference Y by Factor4ReferenceValue_Max_Y and passes no edgeX,
            // so the derater uses the curve's first falling point; a null derater becomes
            // EmptyDerater.
            var crf = this.Input.Factor4ReferenceValue_Max_Y;

            return CreateCurve(
                    mainMotorCurve.RelativeCurve,
                    secondaryMotorCurve.RelativeCurve,
                    lowerBoundX,
                    upperBoundX,
                    mainMotorCurve.ReferenceValue_X.Value,
                    mainMotorCurve.ReferenceValue_Y.Value * crf.Value,
                    factorU,
                    null,
                    derater ?? new EmptyDerater(),
                    false);
        }

        public ICurve2DAccessor? CreateVoltageLimitCurve(double lowerBoundX, double upperBoundX)
        {
            var mainMotorCurve = this.Input.MainCurve;
            var secondaryMotorCurve = this.Input.SecondaryCurve;

            // Unlike the other two paths, a missing curve here yields null instead of an
            // exception.
            if (mainMotorCurve?.RelativeCurve == null || secondaryMotorCurve?.RelativeCurve == null)
            {
                return null;
            }

            if (!Double.IsEqual(mainMotorCurve.ReferenceValue_X.Value, secondaryMotorCurve.ReferenceValue_X.Value)
                    || !Double.IsEqual(mainMotorCurve.ReferenceValue_Y.Value, secondaryMotorCurve.ReferenceValue_Y.Value))
            {
                throw new NoValidCurveException("No curve available.");
            }

            var factorU = (this.TerminalVoltage - Input.ReferenceVoltageMain.Value) / (Input.ReferenceVoltageSecondary!.Value.Value - Input.ReferenceVoltageMain.Value);
            var crf = this.Input.Factor4ReferenceValue_Max_Y;

            // Same scaling as the max curve, but always with EmptyDerater.
            return CreateCurve(
                    mainMotorCurve.RelativeCurve,
                    secondaryMotorCurve.RelativeCurve,
                    lowerBoundX,
                    upperBoundX,
                    mainMotorCurve.ReferenceValue_X.Value,
                    mainMotorCurve.ReferenceValue_Y.Value * crf.Value,
                    factorU,
                    null,
                    new EmptyDerater(),
                    false);
        }

        /// <summary>
        /// curveValues_i is the main and curveValues_k the secondary relative curve; refValX and
        /// refValY turn relative values into absolute ones, and fU weights the secondary curve.
        /// </summary>
        private Curve2D CreateCurve(
            CurveData2D curveValues_i,
            CurveData2D curveValues_k,
            double lowerBoundX,
            double upperBoundX,
            double refValX,
            double refValY,
            double fU,
            double? edgeX,
            IDerater derater,
            bool isContinuous)
        {
            // NaN or infinite bounds, reference values or fU, and a null derater, are rejected
            // before any point is computed.
            if (double.IsNaN(lowerBoundX) || double.IsInfinity(lowerBoundX) || double.IsNaN(upperBoundX) || double.IsInfinity(upperBoundX) ||
                    double.IsNaN(refValX) || double.IsInfinity(refValX) || double.IsNaN(refValY) || double.IsInfinity(refValY) ||
                    double.IsNaN(fU) || double.IsInfinity(fU) || derater == null)
            {
                throw new NoValidCurveException("Invalid curve: One of the relevant reference values or upper/lower bound are NaN or infinity.");
            }

            var refX = refValX;
            var refY = refValY;
            if (Double.IsLower(refX, 0) || Double.IsLower(refY, 0))
            {
                throw new NoValidCurveException("Invalid curve: In method CreateCurveByInterpolation: Extrapolated curve out of 1st quadrant!");
            }
            Curve2D curve;

            // refX later becomes a divisor in InterpolateCurveY, and both curves need points to
            // sample, so a zero reference X or an empty curve ends here.
            if (!Double.IsEqual(refX, 0) && !Double.IsEqual(refValX, 0) && curveValues_i.CurvePoints != null && curveValues_k.CurvePoints != null &&
                    curveValues_i.CurvePoints.Count > 0 && curveValues_k.CurvePoints.Count > 0)
            {
            }
            else
            {
                throw new NoValidCurveException("Invalid curve: In method CreateCurveByInterpolation: Division by zero!");
            }

            // Only negative fU is rejected, that is a terminal voltage on the side of the main
            // reference voltage away from the secondary one; values above 1 pass.
            if (Double.IsLower(fU, 0))
            {
                throw new NoValidCurveException("Invalid curve: Extrapolation of curves is not allowed. The interpolation algorithm currently used does not work for extrapolation.");
            }

            if (!this.Input.InterpolationDirection.HasValue)
            {
                throw new NoValidCurveException("Invalid curve: No interpolation direction given in data.");
            }

            // Direction X samples along X and blends Y; direction Y samples along Y and blends X.
            switch (this.Input.InterpolationDirection.Value)
            {
                case InterpolationDirection.X:
                    curve = InterpolateCurveY(curveValues_i, curveValues_k, lowerBoundX, upperBoundX, refValX, refValY, fU, refX);
                    break;
                case InterpolationDirection.Y:
                    curve = InterpolateCurveX(curveValues_i, curveValues_k, lowerBoundX, upperBoundX, refValX, refValY, fU, refY);
                    break;
                default:
                    throw new NoValidCurveException("Invalid curve: Unexpected InterpolationDirection.");
            }

            // Derating runs on the interpolated curve before it is extended and cut to the bounds;
            // without edgeX, the edge is that curve's first falling point.
            curve = derater.DerateCurve(curve, edgeX ?? curve.GetFirstFallingPointX(), isContinuous);
            curve = ExtendCurveToUpperBoundX(lowerBoundX, upperBoundX, curve);
            curve = CutCurveToUpperBoundX(lowerBoundX, upperBoundX, curve);
            return curve;
        }


        internal Curve2D InterpolateCurveX(CurveData2D curveValues_i, CurveData2D curveValues_k, double lowerBoundX, double upperBoundX, double refValX, double refValY, double fU, double ratedYAdapted)
        {
            if (curveValues_i == null || curveValues_k == null)
            {
                throw new NoValidCurveException("Invalid curve: no available curveValues i and/or curveValues k");
            }

            // Y samples from both curves, merged with ValueComparer so near-equal values appear
            // once.
            SortedSet<double> yCollection = new SortedSet<double>(new ValueComparer());
            for (int i = 0; i < curveValues_i.CurvePoints?.Count; i++)
            {
                yCollection.Add(curveValues_i.CurvePoints[i].Y);
            }
            for (int i = 0; i < curveValues_k.CurvePoints?.Count; i++)
            {
                yCollection.Add(curveValues_k.CurvePoints[i].Y);
            }

            Curve2D derivedCurve = new Curve2D();
            // Walks the Y levels from highest to lowest.
            foreach (var y in yCollection.Reverse().ToList())
            {
                var absoluteY = y * refValY;

                // A Y level is dropped when either curve cannot resolve it or the two give
                // different numbers of X crossings, since crossings are paired by index.
                if (InterpolateOnePointX(y, curveValues_i, curveValues_k, refValX, fU, out var absoluteXValues))
                {
                    foreach (var absoluteX in absoluteXValues)
                    {
                        derivedCurve.AddPoint(absoluteX, absoluteY, lowerBoundX, upperBoundX, 1, 1);
                    }
                }
            }
            return derivedCurve;
        }

        /// <summary>
        /// Finds every X where each curve reaches relativeY and blends the i-th crossing of one
        /// curve with the i-th of the other. Example: refValX 3000, relative X 0.5 and 0.6 and fU
        /// 0.5 give 1500 + 0.5*(1800-1500) = 1650.
        /// </summary>
        internal bool InterpolateOnePointX(double relativeY, CurveData2D curveValues_i, CurveData2D curveValues_k, double refValX, double fU, out IReadOnlyList<double>? absoluteXValues)
        {
            absoluteXValues = null;

            var (getXFromYIResult, relativeXValues_i) = CurveGetXFromY(curveValues_i, relativeY);
            var (getXFromYKResult, relativeXValues_k) = CurveGetXFromY(curveValues_k, relativeY);

            if (!getXFromYIResult || !getXFromYKResult || relativeXValues_i.Count != relativeXValues_k.Count)
            {
                return false;
            }

            List<double> absoluteXValuesList = new List<double>(relativeXValues_i.Count);
            for (var i = 0; i < relativeXValues_i.Count; i++)
            {
                var relativeXI = relativeXValues_i[i];
                var relativeXK = relativeXValues_k[i];
                var absoluteX_i = relativeXI * refValX;
                var absoluteX_k = relativeXK * refValX;
                var absoluteX = absoluteX_i + fU * (absoluteX_k - absoluteX_i);
                // A blend below zero is clamped to 0; for example fU 2 with 100 and 40 gives 100 +
                // 2*(40-100) = -20.
                if (absoluteX < 0)
                {
                    absoluteX = 0;
                }
                absoluteXValuesList.Add(absoluteX);
            }
            absoluteXValues = absoluteXValuesList;
            return true;
        }

        internal Curve2D InterpolateCurveY(CurveData2D curveValues_i, CurveData2D curveValues_k, double lowerBoundX, double upperBoundX, double refValX, double refValY, double fU, double ratedXAdapted)
        {
            if (curveValues_i == null || curveValues_k == null)
            {
                throw new NoValidCurveException("Invalid curve: no available curveValues i and/or curveValues k");
            }

            // X samples use the default comparer, so only exactly equal X values merge; the
            // SortedSet yields them in ascending order.
            SortedSet<double> xCollection = new SortedSet<double>();

            for (int i = 0; i < curveValues_i.CurvePoints?.Count; i++)
            {
                xCollection.Add(curveValues_i.CurvePoints[i].X);
            }
            for (int i = 0; i < curveValues_k.CurvePoints?.Count; i++)
            {
                xCollection.Add(curveValues_k.CurvePoints[i].X);
            }

            Curve2D derivedCurve = new Curve2D();
            var hasReachedEndPoint = false;
            foreach (var x in xCollection)
            {
                // CreateCurve passes refX, equal to refValX, as ratedXAdapted, so the factor is 1
                // and relativeX equals x.
                var relativeX = x * (refValX / ratedXAdapted);
                var getYFromXResult = InterpolateOnePointY(relativeX, curveValues_i, curveValues_k, refValY, fU, out var relativeY);
                var absoluteX = x * refValX;

                // Ensures a point lies exactly at ratedXAdapted. If the samples step past it
                // without hitting it, a point with Y interpolated at relative X 1 is inserted once
                // before the current one, provided both curves resolve X 1. Example: refValX 3000
                // with samples 0.8 and 1.2 gives 2400, then the inserted 3000, then 3600.
                if (!hasReachedEndPoint)
                {
                    if (Double.IsEqual(ratedXAdapted, absoluteX))
                    {
                        hasReachedEndPoint = true;
                    }
                    else if (Double.IsGreater(absoluteX, ratedXAdapted))
                    {
                        var getRatedYResult = InterpolateOnePointY(1, curveValues_i, curveValues_k, refValY, fU, out var relativeYAtRatedX);
                        if (getRatedYResult)
                        {
                            derivedCurve.AddPoint(ratedXAdapted, relativeYAtRatedX, lowerBoundX, upperBoundX, 1, 1);
                        }
                        hasReachedEndPoint = true;
                    }
                }

                // This skips the current sample when it cannot be resolved on both curves.
                if (!getYFromXResult)
                {
                    continue;
                }

                // The Y here is already absolute, since InterpolateOnePointY returns it scaled by
                // refValY.
                derivedCurve.AddPoint(absoluteX, relativeY, lowerBoundX, upperBoundX, 1, 1);
            }

            return derivedCurve;
        }

        /// <summary>
        /// Reads Y at relativeX on both curves, scales by refValY and blends with fU, and fails if
        /// either lookup fails. Example: relative Y 0.9 and 0.7 with refValY 10 and fU 0.25 give 9
        /// + 0.25*(7-9) = 8.5.
        /// </summary>
        internal bool InterpolateOnePointY(double relativeX, CurveData2D curveValues_i, CurveData2D curveValues_k, double refValY, double fU, out double absoluteY)
        {
            absoluteY = default;
            var (getYFromXIResult, relativeYValue_i) = CurveGetYFromX(curveValues_i, relativeX);
            var (getYFromXKResult, relativeYValue_k) = CurveGetYFromX(curveValues_k, relativeX);

            if (!getYFromXIResult || !getYFromXKResult)
            {
                return false;
            }

            var absoluteYValue_i = relativeYValue_i * refValY;
            var absoluteYValue_k = relativeYValue_k * refValY;
            absoluteY = absoluteYValue_i + fU * (absoluteYValue_k - absoluteYValue_i);

            // A negative blend is clamped to 0, as in InterpolateOnePointX.
            if (absoluteY < 0)
            {
                absoluteY = 0;
            }

            return true;
        }
    }
}
