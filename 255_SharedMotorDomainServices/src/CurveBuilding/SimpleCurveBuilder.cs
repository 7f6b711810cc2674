/*
 * Builds absolute 2D motor curves by scaling a relative characteristic curve with reference X and
 * Y values. The continuous curve uses the reference Y as it is, together with the caller's derater
 * and edge. The max and voltage-limit curves multiply the reference Y by
 * Factor4ReferenceValue_Max_Y and pass no edge. The voltage-limit curve always uses an
 * EmptyDerater and returns null instead of throwing when no curve exists. Every path ends in
 * CreateCurve, which scales, bounds, derates, extends and cuts the curve in that order.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.CurveBuilding;

public class SimpleCurveBuilder : CurveBuilderBase, ICurveBuilder4Continuous, ICurveBuilder, ICurveBuilder4Max, ICurveBuilder4VoltageLimit
{
    /// <summary>
    /// The relative curve and its reference values come from the input data and are fixed for the
    /// builder's lifetime.
    /// </summary>
    private MotorRelativeCharacteristicCurve MainCurve { get; }
    private SZDouble Factor4ReferenceValue_Max_Y { get; }

    public SimpleCurveBuilder(CurveBuilderInputData input)
    {
        Precondition.IsNotNull(input, nameof(input));
        MainCurve = input.MainCurve;
        Factor4ReferenceValue_Max_Y = input.Factor4ReferenceValue_Max_Y;
    }

    #region Interface ICurveBuilder

    public ICurve2DAccessor Build
    (
        double lowerBoundX,
        double upperBoundX,
        double edgeX,
        IDerater derater
    )
    {
        return CreateContinuousMotorCurve(lowerBoundX, upperBoundX, edgeX, derater);
    }

    #endregion

    #region Interface ICurveBuilder4Max

    ICurve2DAccessor ICurveBuilder4Max.Build(double lowerBoundX, double upperBoundX, IDerater derater)
    {
        return CreateMaxMotorCurve(lowerBoundX, upperBoundX, derater);
    }

    #endregion

    #region Interface ICurveBuilder4VoltageLimit

    ICurve2DAccessor ICurveBuilder4VoltageLimit.Build(double lowerBoundX, double upperBoundX)
    {
        return CreateVoltageLimitCurve(lowerBoundX, upperBoundX);
    }

    #endregion
    
    #region Interface ICurveBuilder4Continuous

    public ICurve2DAccessor CreateContinuousMotorCurve
    (
        double lowerBoundX,
        double upperBoundX,
        double edgeX,
        IDerater derater
    )
    {
        if (MainCurve?.RelativeCurve == null)
        {
            throw new NoValidCurveException("No curve available.");
        }

        // The continuous curve keeps the unscaled reference Y and is derated as continuous (the
        // isContinuous flag is set).
        return CreateCurve(MainCurve.RelativeCurve, lowerBoundX, upperBoundX, MainCurve.ReferenceValue_X.Value,
            MainCurve.ReferenceValue_Y.Value, edgeX, derater, true);
    }

    #endregion

    #region Interface ICurveBuilder4Max

    public ICurve2DAccessor CreateMaxMotorCurve
    (
        double lowerBoundX,
        double upperBoundX,
        IDerater derater = null
    )
    {
        if (MainCurve?.RelativeCurve == null)
        {
            throw new NoValidCurveException("No curve available.");
        }

        var factor4ReferenceValue_Max_Y = Factor4ReferenceValue_Max_Y;
        // For example, a reference Y of 10 with a factor of 2 gives a max curve of 20 at each
        // relative Y of 1.0. A null derater is replaced by an EmptyDerater.
        return CreateCurve(MainCurve.RelativeCurve, lowerBoundX, upperBoundX, MainCurve.ReferenceValue_X.Value,
            MainCurve.ReferenceValue_Y.Value * factor4ReferenceValue_Max_Y.Value, default(double?),
            derater ?? new EmptyDerater(), false);
    }

    #endregion

    #region Interface ICurveBuilder4VoltageLimit

    public ICurve2DAccessor? CreateVoltageLimitCurve
    (
        double lowerBoundX,
        double upperBoundX
    )
    {
        if (MainCurve?.RelativeCurve == null)
        {
            return null;
        }

        var factor4ReferenceValue_Max_Y = Factor4ReferenceValue_Max_Y;
        return CreateCurve(MainCurve.RelativeCurve, lowerBoundX, upperBoundX, MainCurve.ReferenceValue_X.Value,
            MainCurve.ReferenceValue_Y.Value * factor4ReferenceValue_Max_Y.Value, default(double?),
            new EmptyDerater(), false);
    }

    #endregion
    
    /// <summary>
    /// Throws NoValidCurveException when there are no points or when refValX equals zero, and
    /// throws ArgumentNullException for a null derater. For example, a relative X of 0.5 with
    /// refValX 3000 becomes 1500.
    /// </summary>
    public ICurve2DAccessor CreateCurve
    (
        CurveData2D curveData,
        double lowerBoundX,
        double upperBoundX,
        double refValX,
        double refValY,
        double? edgeX,
        IDerater derater,
        bool isContinuous
    )
    {
        if (curveData?.CurvePoints == null || curveData.CurvePoints.Count == 0)
        {
            throw new NoValidCurveException("No curve points available.");
        }

        if (Compare.Double.IsEqual(refValX, 0))
        {
            throw new NoValidCurveException("No valid curve, because refValX == 0");
        }

        if (derater == null)
        {
            throw new ArgumentNullException(nameof(derater));
        }

        var curve = new Curve2D();

        foreach (var curvePoint in curveData.CurvePoints)
        {
            var x = refValX * curvePoint.X;
            var y = refValY * curvePoint.Y;

            // Adding stops as soon as AddPoint returns true, so later relative points are skipped.
            if (curve.AddPoint(x, y, lowerBoundX, upperBoundX, 1.0, 1.0))
            {
                break;
            }
        }

        // Without an explicit edge, the first falling point of the scaled curve is used. Derating
        // happens before the curve is extended to and cut at the upper bound.
        curve = derater.DerateCurve(curve, edgeX ?? curve.GetFirstFallingPointX(), isContinuous);
        curve = ExtendCurveToUpperBoundX(lowerBoundX, upperBoundX, curve);
        curve = CutCurveToUpperBoundX(lowerBoundX, upperBoundX, curve);

        return curve;
    }
}
