/*
 * Builds time-based curves of motor speed, work load and work power from a load cycle sampled in
 * equal time steps, with and without motor inertia, and bundles them into MotorTimeCurves. Each
 * Get*Curve method maps segment i to the point (i·DeltaT, value), so the segment index becomes
 * time. For cycles longer than a fixed segment count, GetTimeCurveInfos thins every curve by
 * dropping redundant points within a tolerance derived from that curve's maximum.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations;

public class TimeCurveBuilder : ITimeCurveBuilder
{
    /// <summary>
    /// Divisor that turns a curve's maximum Y into the thinning tolerance, one thousandth of the
    /// peak.
    /// </summary>
    private const int InverseFactor = 1000;
    /// <summary>
    /// Thinning starts only above this many segments of the load with motor inertia; smaller cycles
    /// keep every point.
    /// </summary>
    private const int LimitForRemoveRedundantPoints = 2050;
    public MotorTimeCurves GetTimeCurveInfos(ILoadCycleAtStage loadWithMotorInertia, ILoadCycleAtStage loadWithoutMotorInertia, bool isLinearMotor)
    {
        // The segment count of the load with motor inertia decides for all five curves, including
        // the ones built from the load without inertia. A null load or null segments make this
        // false, but the Get*Curve calls below then throw ArgumentNullException, so both loads
        // must be non-null.
        bool removeRedundantPoints = loadWithMotorInertia?.LoadSegments?.Count > LimitForRemoveRedundantPoints;

        ICurve2DAccessor motorSpeedCurve = GetMotorSpeedCurve(loadWithMotorInertia);
        if (motorSpeedCurve != null && removeRedundantPoints)
        {
            // Each curve gets its own tolerance; a peak speed of 3000 gives an epsilon of 3.
            double epsilonWith3SignificantDigits = motorSpeedCurve.GetMaxY()/InverseFactor;
            motorSpeedCurve = motorSpeedCurve.RemoveRedundantPoints(epsilonWith3SignificantDigits);
        }

        ICurve2DAccessor workLoadCurve = GetWorkLoadCurve(loadWithMotorInertia);
        if (workLoadCurve != null && removeRedundantPoints)
        {
            double epsilonWith3SignificantDigits = workLoadCurve.GetMaxY() / InverseFactor;
            workLoadCurve = workLoadCurve.RemoveRedundantPoints(epsilonWith3SignificantDigits);
        }

        ICurve2DAccessor workLoadCurveWithoutMotorInertia = GetWorkLoadCurve(loadWithoutMotorInertia);
        if (workLoadCurveWithoutMotorInertia != null && removeRedundantPoints)
        {
            double epsilonWith3SignificantDigits = workLoadCurveWithoutMotorInertia.GetMaxY() / InverseFactor;
            workLoadCurveWithoutMotorInertia = workLoadCurveWithoutMotorInertia.RemoveRedundantPoints(epsilonWith3SignificantDigits);
        }

        ICurve2DAccessor workPowerCurve = GetWorkPowerCurve(loadWithMotorInertia, isLinearMotor);
        if (workPowerCurve != null && removeRedundantPoints)
        {
            double epsilonWith3SignificantDigits = workPowerCurve.GetMaxY() / InverseFactor;
            workPowerCurve = workPowerCurve.RemoveRedundantPoints(epsilonWith3SignificantDigits);
        }

        ICurve2DAccessor workPowerCurveWithoutMotorInertia = GetWorkPowerCurve(loadWithoutMotorInertia, isLinearMotor);
        if (workPowerCurveWithoutMotorInertia != null && removeRedundantPoints)
        {
            double epsilonWith3SignificantDigits = workPowerCurveWithoutMotorInertia.GetMaxY() / InverseFactor;
            workPowerCurveWithoutMotorInertia = workPowerCurveWithoutMotorInertia.RemoveRedundantPoints(epsilonWith3SignificantDigits);
        }

        // Constructor order is work load, work load without inertia, power, power without inertia,
        // then speed.
        var motorTimeCurves = new MotorTimeCurves(workLoadCurve, workLoadCurveWithoutMotorInertia, workPowerCurve,
            workPowerCurveWithoutMotorInertia, motorSpeedCurve);
        return motorTimeCurves;
    }

    internal static ICurve2DAccessor GetMotorSpeedCurve(ILoadCycleAtStage loadCycleAtStage)
    {
        ArgumentNullException.ThrowIfNull(loadCycleAtStage, nameof(loadCycleAtStage));
        ArgumentNullException.ThrowIfNull(loadCycleAtStage.LoadSegments, nameof(loadCycleAtStage.LoadSegments));

        int numberOfPoints = loadCycleAtStage.LoadSegments.Count;

        var x = new double[numberOfPoints];
        var y = new double[numberOfPoints];
       
        // Time is accumulated per segment, so 3 segments with DeltaT 0.01 give x values 0, 0.01
        // and 0.02; the first segment sits at time zero.
        double offset = 0;
        for (int i = 0; i < numberOfPoints; i++)
        {
            x[i] = offset;
            y[i] = loadCycleAtStage.LoadSegments[i].AverageWorkSpeed;
            offset += loadCycleAtStage.DeltaT;
        }

        var motorSpeedCurve = new Curve2D(numberOfPoints, x, y);
        return motorSpeedCurve;
    }

    internal static ICurve2DAccessor GetWorkLoadCurve(ILoadCycleAtStage loadCycleAtStage)
    {
        ArgumentNullException.ThrowIfNull(loadCycleAtStage, nameof(loadCycleAtStage));
        ArgumentNullException.ThrowIfNull(loadCycleAtStage.LoadSegments, nameof(loadCycleAtStage.LoadSegments));


        int numberOfPoints = loadCycleAtStage.LoadSegments.Count;

        var x = new double[numberOfPoints];
        var y = new double[numberOfPoints];

        double offset = 0;
        for (int i = 0; i < numberOfPoints; i++)
        {
            x[i] = offset;
            // Uses each segment's effective load; zero segments yield an empty curve.
            y[i] = loadCycleAtStage.LoadSegments[i].EffectiveWorkLoad;
            offset += loadCycleAtStage.DeltaT;
        }
        return new Curve2D(numberOfPoints, x, y);
    }
    internal static ICurve2DAccessor GetWorkPowerCurve(ILoadCycleAtStage loadCycleAtStage, bool isLinearMotor)
    {
        ArgumentNullException.ThrowIfNull(loadCycleAtStage, nameof(loadCycleAtStage));
        ArgumentNullException.ThrowIfNull(loadCycleAtStage.LoadSegments, nameof(loadCycleAtStage.LoadSegments));


        int numberOfPoints = loadCycleAtStage.LoadSegments.Count;

        var x = new double[numberOfPoints];
        var y = new double[numberOfPoints];

        double offset = 0;
        for (int i = 0; i < numberOfPoints; i++)
        {
            x[i] = offset;
            // Linear motors get power from force and speed, rotary motors from torque and speed,
            // both using the segment's average speed and effective load.
            y[i] = isLinearMotor 
                ? SZMath.PowerFromForce(loadCycleAtStage.LoadSegments[i].AverageWorkSpeed, loadCycleAtStage.LoadSegments[i].EffectiveWorkLoad)
                : SZMath.PowerFromTorque(loadCycleAtStage.LoadSegments[i].AverageWorkSpeed, loadCycleAtStage.LoadSegments[i].EffectiveWorkLoad);

            offset += loadCycleAtStage.DeltaT;
        }
        return new Curve2D(numberOfPoints, x, y);
    }
}
