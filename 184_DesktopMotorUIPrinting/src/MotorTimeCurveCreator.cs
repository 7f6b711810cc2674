/*
 * Builds the chart point series for two motor time charts: a workload chart with speed and two
 * load torque or force curves, and a power chart with speed and two power curves. Each public
 * method starts a new list and returns it empty when the curve infos are null. Otherwise it adds
 * the shared speed series on axis Y0 through CreateTimeSpeedCurve, then adds two series on Y1
 * through MotorSpeedCurveCreator.InsertPointSeries, passing the previous curves along each time.
 * The isLinear flag changes only the text ids, choosing force and velocity wording instead of
 * torque and speed.
 */
using System.Collections.Generic;
using Shared.Motor.DomainModel;
using Cyravex.Base.Ui.Controls;
using Shared.Common.DomainModel.Commons.Curves;

namespace Desktop.Motor.UI.Printing;

public static class MotorTimeCurveCreator
{
    public static List<PointSeries> CreateWorkloadSeries(TimeCurveInfos timeCurveInfos, List<PointSeries> oldCurves, bool isLinear)
    {
        var result = new List<PointSeries>();

        // A null input gives an empty list, not an exception, so callers can always iterate the
        // result.
        if (timeCurveInfos is null)
        {
            return result;
        }

        // The speed series is inserted before the load curves, into the same result list.
        CreateTimeSpeedCurve(timeCurveInfos, oldCurves, isLinear, result);

        // MotorTorqueFromLoad
        string torqueFromLoad = isLinear ? "ID_MotorForceFromLoadCurve" : "ID_MotorTorqueFromLoadCurve";
        // This curve includes the motor inertia, while the curve at the shaft below does not.
        ICurve2DAccessor iMotorTorqueFromLoadAccessor = timeCurveInfos.LoadTorqueWithMotorInertiaCurve;
        MotorSpeedCurveCreator.InsertPointSeries(result, iMotorTorqueFromLoadAccessor, oldCurves, torqueFromLoad, "SeriesKind_MotorTimeChartMotorTorqueFromLoad", "Y1");

        // LoadTorqueAtMotorShaft
        string loadTorqueAtMotorShaft = isLinear ? "ID_LoadForceAtMotorShaft" : "ID_LoadTorqueAtMotorShaft";
        ICurve2DAccessor iLoadTorqueAtMotorShaftAccessor = timeCurveInfos.LoadTorqueWithoutMotorInertiaCurve;
        MotorSpeedCurveCreator.InsertPointSeries(result, iLoadTorqueAtMotorShaftAccessor, oldCurves, loadTorqueAtMotorShaft, "SeriesKind_MotorTimeChartLoadTorqueAtMotorShaft", "Y1");

        return result;
    }

    public static List<PointSeries> CreatePowerSeries(TimeCurveInfos timeCurveInfos, List<PointSeries> oldCurves, bool isLinear)
    {
        var result = new List<PointSeries>();

        if (timeCurveInfos is null)
        {
            return result;
        }

        // This is the same speed series the workload chart uses, so both charts share their Y0
        // curve.
        CreateTimeSpeedCurve(timeCurveInfos, oldCurves, isLinear, result);

        // PowerFromMotorTorqueFromLoad
        string powerFromTorqueFromLoad = isLinear ? "ID_PowerFromMotorForceFromLoadCurve" : "ID_PowerFromMotorTorqueFromLoadCurve";
        ICurve2DAccessor iMotorPowerFromLoadAccessor = timeCurveInfos.LoadPowerWithMotorInertiaCurve;
        MotorSpeedCurveCreator.InsertPointSeries(result, iMotorPowerFromLoadAccessor, oldCurves, powerFromTorqueFromLoad, "SeriesKind_MotorTimeChartMotorTorqueFromLoad", "Y1");

        // PowerFromLoadTorqueAtMotorShaft
        string powerFromTorqueAtMotorShaft = isLinear ? "ID_PowerFromLoadForceAtMotorShaft" : "ID_PowerFromLoadTorqueAtMotorShaft";
        ICurve2DAccessor iPowerAtMotorShaftAccessor = timeCurveInfos.LoadPowerWithoutMotorInertiaCurve;
        MotorSpeedCurveCreator.InsertPointSeries(result, iPowerAtMotorShaftAccessor, oldCurves, powerFromTorqueAtMotorShaft, "SeriesKind_MotorTimeChartLoadTorqueAtMotorShaft", "Y1");

        return result;
    }

    /// <summary>
    /// Writes into the caller's list rather than returning a new one, so both public methods can
    /// build on it.
    /// </summary>
    private static void CreateTimeSpeedCurve(TimeCurveInfos timeCurveInfos, List<PointSeries> oldCurves, bool isLinear, List<PointSeries> result)
    {
        // Motor Speed
        string motorSpeedCurveId = isLinear ? "ID_TimeVelocityCurve" : "ID_TimeSpeedCurve";
        ICurve2DAccessor iMotorSpeedCurveAccessor = timeCurveInfos.MotorSpeedCurve;
        MotorSpeedCurveCreator.InsertPointSeries(result, iMotorSpeedCurveAccessor, oldCurves, motorSpeedCurveId, "SeriesKind_MotorTimeChartMotorSpeedFromLoad", "Y0");
    }
}
