/*
 * Turns standard motor product data into curve data: a main set, an optional secondary set, and
 * one entry for each stored max curve. The interface methods only reject a null input and then
 * pass its MotorProductData to static counterparts, which the thermal curve service also calls
 * directly. Each static method throws ArgumentNullException on null product data. The secondary
 * set exists exactly when a secondary continuous curve is present.
 */
namespace Shared.Motor.DomainServices.Curves;

using System;
using System.Collections.Generic;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductData;

public class StandardMotorCurveData : IStandardMotorCurveData
{
    public CurveData GetMainCurveData(StandardMotorCurveDataInput input)
    {
        if (input == null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        return GetMainCurveData(input!.MotorProductData);
    }

    public CurveData? GetSecondaryCurveData(StandardMotorCurveDataInput input)
    {
        if (input == null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        return GetSecondaryCurveData(input!.MotorProductData);
    }

    public bool HasSecondaryCurveData(StandardMotorCurveDataInput input)
    {
        if (input == null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        return HasSecondaryCurveData(input!.MotorProductData);
    }

    public List<CurveData> GetAllMaxCurvesData(StandardMotorCurveDataInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        return GetAllMaxCurvesData(input!.MotorProductData);
    }

    public static CurveData GetMainCurveData(MotorProductData motorProductData)
    {
        if (motorProductData == null)
        {
            throw new ArgumentNullException(nameof(motorProductData));
        }

        // The main set takes the continuous, max and voltage-limit curves, the shift factor, both
        // main reference voltages and the Y max-curve factor from the operational data.
        return new CurveData(motorProductData.Curves.ContinuousMotorCurveMain,
                                                    motorProductData.Curves.MaxMotorCurveMain,
                                                    motorProductData.Curves.VoltageLimitCurveMain,
                                                    motorProductData.Curves.MaxCurveShiftFactor,
                                                    motorProductData.Curves.ReferenceVoltageMain,
                                                    motorProductData.Curves.ReferenceVoltageContinuousMain,
                                                    motorProductData.OperationalData.MaxCurveFactorY);
    }

    public static CurveData? GetSecondaryCurveData(MotorProductData motorProductData)
    {
        if (motorProductData == null)
        {
            throw new ArgumentNullException(nameof(motorProductData));
        }

        // This check comes first so that the null-forgiving reads below run only when the
        // secondary continuous curve exists. The secondary max curve and reference voltage are not
        // tested on their own.
        if (HasSecondaryCurveData(motorProductData) == false)
            return null;

        return new CurveData(motorProductData.Curves.ContinuousMotorCurveSecondary!,
                                                    motorProductData.Curves.MaxMotorCurveSecondary!,
                                                    motorProductData.Curves.VoltageLimitCurveSecondary,
                                                    motorProductData.Curves.MaxCurveShiftFactor,
                                                    motorProductData.Curves.ReferenceVoltageSecondary!,
                                                    motorProductData.Curves.ReferenceVoltageContinuousSecondary,
                                                    motorProductData.OperationalData.MaxCurveFactorY);
    }

    public static bool HasSecondaryCurveData(MotorProductData motorProductData)
    {
        if (motorProductData == null)
        {
            throw new ArgumentNullException(nameof(motorProductData));
        }

        return motorProductData.Curves.ContinuousMotorCurveSecondary is not null;
    }

    /// <summary>
    /// Makes one CurveData for each MaxMotorCurves entry, in list order. Each has no continuous or
    /// voltage-limit curve. The entry's ReferenceTorque sits in the slot where the main set puts
    /// MaxCurveShiftFactor, and every entry shares MaxCurveFactorY. Two stored max curves give a
    /// list of two entries.
    /// </summary>
    public static List<CurveData> GetAllMaxCurvesData(MotorProductData motorProductData)
    {
        ArgumentNullException.ThrowIfNull(motorProductData);
        // An empty MaxMotorCurves gives an empty list, not null.
        var resultList = new List<CurveData>();
        motorProductData!.Curves.MaxMotorCurves.ForEach(maxCurve =>
        {
            resultList.Add(new CurveData(null,
                                         maxCurve.MaxMotorCurves,
                                         null,
                                         maxCurve.ReferenceTorque,
                                         maxCurve.ReferenceVoltage,
                                         null,
                                         motorProductData.OperationalData.MaxCurveFactorY));
        });
        return resultList;
    }
}
