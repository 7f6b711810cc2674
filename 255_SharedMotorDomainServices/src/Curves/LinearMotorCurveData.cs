/*
 * Builds the curve data for a linear motor from its product data. The interface methods unwrap the
 * input and pass it to static counterparts that also accept bare product data. The main curve is
 * always built. The secondary curve is built only when a secondary continuous curve is present.
 * Both curves have no voltage-limit curve and no continuous reference voltage, and take a fixed
 * last argument of 1.0.
 */
namespace Shared.Motor.DomainServices.Curves;

using System.Collections.Generic;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductDataLinear;
using Siemens.Sizer.Significance;

public class LinearMotorCurveData : ILinearMotorCurveData
{
    public CurveData GetMainCurveData(LinearMotorCurveDataInput input)
    {
        return GetMainCurveData(input!.LinearMotorProductData);
    }

    public CurveData? GetSecondaryCurveData(LinearMotorCurveDataInput input)
    {
        return GetSecondaryCurveData(input!.LinearMotorProductData);
    }

    public bool HasSecondaryCurveData(LinearMotorCurveDataInput input)
    {
        return HasSecondaryCurveData(input!.LinearMotorProductData);
    }

    public List<CurveData> GetAllMaxCurvesData(LinearMotorCurveDataInput input)
    {
        // Linear motors supply no max-curve list; a new empty list is returned on each call.
        return [];
    }

    public static CurveData GetMainCurveData(LinearMotorProductData motorProductData)
    {
        return new CurveData(motorProductData.Curves.ContinuousMotorCurve,
            motorProductData.Curves.MaxMotorCurve,
            null,
            motorProductData.Curves.MaxCurveShiftFactor,
            motorProductData.Curves.ReferenceVoltage,
            null,
            new SZDouble(1.0));
    }

    public static CurveData? GetSecondaryCurveData(LinearMotorProductData motorProductData)
    {
        if (HasSecondaryCurveData(motorProductData) == false)
            return null;

        return new CurveData(motorProductData.Curves.ContinuousMotorCurveSecondary!,
            motorProductData.Curves.MaxMotorCurveSecondary!,
            null,
            motorProductData.Curves.MaxCurveShiftFactor,
            motorProductData.Curves.ReferenceVoltageSecondary!,
            null,
            new SZDouble(1.0));
    }

    public static bool HasSecondaryCurveData(LinearMotorProductData motorProductData)
    {
        // Only the secondary continuous curve is tested. GetSecondaryCurveData then reads the
        // secondary max curve and reference voltage with null-forgiving operators on the strength
        // of this one check.
        return motorProductData.Curves.ContinuousMotorCurveSecondary is not null;
    }
}
