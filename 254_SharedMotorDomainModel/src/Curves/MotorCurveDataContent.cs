/*
 * Holds a motor's main curve data, an optional secondary set, interpolation settings and a list of
 * curve sets at different reference voltages. For a requested voltage,
 * GetMainAndSecondaryMotorCurves picks the set with the nearest reference voltage from that list.
 * Where one exists, it then picks a second set on the other side of the voltage, so the two
 * bracket it.
 */
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel.Curves;

public class MotorCurveDataContent : IMotorCurveDataContent
{
    private CurveData MainCurveData { get; }
    private CurveData SecondaryCurve { get; }
    /// <summary>
    /// Computed once in the constructors from whether secondaryCurve was null.
    /// </summary>
    private bool HasSecondaryCurve { get; }
    private List<CurveData> MaxCurves { get; }
    public bool? InterpolationContinuousAllowed { get; }
    public InterpolationDirection? InterpolationDirectionContinuous { get; }
    public InterpolationDirection? InterpolationDirectionMax { get; }

    public MotorCurveDataContent(CurveData mainCurveData, CurveData secondaryCurve, bool? interpolationContinuousAllowed,
        InterpolationDirection? interpolationDirectionContinuous, InterpolationDirection? interpolationDirectionMax)
    {
        MainCurveData = mainCurveData;
        SecondaryCurve = secondaryCurve;
        HasSecondaryCurve = secondaryCurve != null;
        InterpolationContinuousAllowed = interpolationContinuousAllowed;
        InterpolationDirectionContinuous = interpolationDirectionContinuous;
        InterpolationDirectionMax = interpolationDirectionMax;
        // This constructor takes no candidate list, so the instance GetMainAndSecondaryMotorCurves
        // returns (null, null) for objects built with it.
        MaxCurves = [];
    }
    public MotorCurveDataContent(CurveData mainCurveData, CurveData secondaryCurve, bool? interpolationContinuousAllowed,
        InterpolationDirection? interpolationDirectionContinuous, InterpolationDirection? interpolationDirectionMax,
        List<CurveData> maxCurves)
    {
        MainCurveData = mainCurveData;
        SecondaryCurve = secondaryCurve;
        HasSecondaryCurve = secondaryCurve != null;
        InterpolationContinuousAllowed = interpolationContinuousAllowed;
        InterpolationDirectionContinuous = interpolationDirectionContinuous;
        InterpolationDirectionMax = interpolationDirectionMax;
        MaxCurves = maxCurves;
    }

    public CurveData GetMainCurveData()
    {
        return MainCurveData;
    }

    public CurveData GetSecondaryCurveData()
    {
        return SecondaryCurve;
    }

    public bool HasSecondaryCurveData()
    {
        return HasSecondaryCurve;
    }

    public (CurveData? MainCurve, CurveData? SecondaryCurve) GetMainAndSecondaryMotorCurves(double voltage)
    {
        return GetMainAndSecondaryMotorCurves(MaxCurves, voltage);
    }

    public static (CurveData? main, CurveData? secondaryMotorData) GetMainAndSecondaryMotorCurves(List<CurveData> curves, double voltage)
    {
        // Get the curve with the nearest voltage in the list
        var (main, lower) = FindCurveWithNearestVoltage(curves, voltage);

        if (main == null)
        {
            return (null, null);
        }

        // Find the nearest curves
        var (farest, nearest) = GetClosestCurvesBelowAndAboveVoltage(curves, voltage, main.ReferenceVoltage.Value);

        CurveData? secondaryMotorData = null;
        // When main is at or below the voltage, the curve above is preferred; when main is above,
        // the curve below is preferred; otherwise the other side is used. Example: for reference
        // voltages 400, 480 and 690 and a voltage of 450, main is 480 and lower is true, so the
        // secondary is 400. For a voltage of 500, main is 480 and lower is false, so the secondary
        // is 690.
        if (!lower)
        {
            if (nearest != null)
            {
                secondaryMotorData = nearest;
            }
            else if (farest != null)
            {
                secondaryMotorData = farest;
            }
        }
        else
        {
            if (farest != null)
            {
                secondaryMotorData = farest;
            }
            else if (nearest != null)
            {
                secondaryMotorData = nearest;
            }
        }
        // The secondary is null when the list has only one curve or every other curve shares the
        // main reference voltage.
        return (main, secondaryMotorData);
    }

    /// <summary>
    /// Keeps the strictly nearest curve as judged by Compare.Double; on a tie the higher reference
    /// voltage wins, so a voltage of 450 with curves at 400 and 500 picks 500. An empty list gives
    /// (null, false).
    /// </summary>
    private static (CurveData? mainCurveData, bool lower) FindCurveWithNearestVoltage(List<CurveData> curves, double voltage)
    {
        CurveData? mainCurveData = null;
        double mainDiff = double.MaxValue;

        foreach (var curve in curves)
        {
            double diff = Math.Abs(curve.ReferenceVoltage.Value - voltage);
            if (Compare.Double.IsLower(diff, mainDiff))
            {
                mainCurveData = curve;
                mainDiff = diff;
            }
            else if (Compare.Double.IsEqual(diff, mainDiff))
            {
                //if two voltages are equally close, we will take the higher one.
                if (curve.ReferenceVoltage.Value > mainCurveData?.ReferenceVoltage.Value)
                {
                    mainCurveData = curve;
                }
            }
        }

        if (mainCurveData == null)
        {
            return (null, false);
        }

        // A main voltage equal to the requested one counts as not lower, which makes the caller
        // prefer a curve above.
        bool lower = Compare.Double.IsGreater(mainCurveData.ReferenceVoltage, voltage); // lower if main is above selected voltage

        return (mainCurveData, lower);
    }

    private static (CurveData? lowerCurveData, CurveData? higherCurveData) GetClosestCurvesBelowAndAboveVoltage(
        List<CurveData> curves, double voltage, double voltage2Ignore)
    {
        // Variables to store the closest values below and above the target
        double closestBelowDiff = double.MaxValue;
        double closestAboveDiff = double.MaxValue;
        CurveData? closestBelow = null;
        CurveData? closestAbove = null;

        // Iterate through the list to find the closest below and above values
        foreach (var curve in curves)
        {
            // Skipping every curve at the main reference voltage keeps duplicates of main from
            // becoming the secondary.
            if (Compare.Double.IsEqual(curve.ReferenceVoltage, voltage2Ignore))
            {
                continue;
            }
            double diff = Math.Abs(curve.ReferenceVoltage.Value - voltage);

            // Check for closest above (greater than target)
            if (Compare.Double.IsGreater(curve.ReferenceVoltage, voltage) && Compare.Double.IsLower(diff, closestAboveDiff))
            {
                closestAbove = curve;
                closestAboveDiff = diff;
            }

            // Check for closest below (less than target)
            if (Compare.Double.IsLower(curve.ReferenceVoltage, voltage) && Compare.Double.IsLower(diff, closestBelowDiff))
            {
                closestBelow = curve;
                closestBelowDiff = diff;
            }
        }

        return (closestBelow, closestAbove);
    }
}
