/*
 * Chooses which curve-data service a motor uses and packs its main curve, optional secondary curve
 * and max curves into one MotorCurveDataContent. GetMotorCurveData is the entry point. Product
 * data without a merged order number, or that ThermalModelSwitch rejects, takes the standard
 * route. Otherwise the thermal route builds its input from the gearbox, ambient temperature,
 * terminal voltage and supply system. Each route asks the provider for the service keyed by its
 * input type, so the provider must be set up for that type. It calls HasSecondaryCurveData before
 * GetSecondaryCurveData, so the secondary curve stays null when there is none. Linear motors have
 * their own route with fixed interpolation settings.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.Curves;

using Shared.Motor.DomainModel.ProductDataLinear;

public static class MotorCurveDataHelper
{
    /// <summary>
    /// Returns null when the product data has no thermal parameter. GetMotorCurveData passes that
    /// null straight back to its caller.
    /// </summary>
    private static IMotorCurveDataContent? GetMotorCurveDataProvider2UseForThermalModel(IMotorCurveDataProvider motorCurveDataProvider, MotorProductDataWithThermalParameter motorProductDataWithThermalParam, GearBoxProductData? gearboxProductData, StandardSupplySystem stdSupplySystem, double ambientTemperature, double terminalVoltage)
    {
        if (motorProductDataWithThermalParam.MotorThermalParameter is null)
            return null;

        var curveDataInput = new ThermalMotorCurveDataInput(motorProductDataWithThermalParam, gearboxProductData, ambientTemperature, terminalVoltage, stdSupplySystem);

        var curveDataService = motorCurveDataProvider.GetMotorCurveData<ThermalMotorCurveDataInput>();
        var mainCurve = curveDataService.GetMainCurveData(curveDataInput);
        CurveData? secondaryCurve = null;
        if (curveDataService.HasSecondaryCurveData(curveDataInput))
            secondaryCurve = curveDataService.GetSecondaryCurveData(curveDataInput);
        var maxCurves = curveDataService.GetAllMaxCurvesData(curveDataInput);

        // Continuous interpolation is set to false and both interpolation directions to null,
        // whereas the standard route reads these values from the product curves.
        return new MotorCurveDataContent(mainCurve,
                                         secondaryCurve,
                                         false,
                                         null,
                                         null,
                                         maxCurves);
    }

    /// <summary>
    /// A null provider throws here. A null product data is instead carried inside the input; with
    /// StandardMotorCurveData as the service, it throws ArgumentNullException from
    /// GetMainCurveData.
    /// </summary>
    public static IMotorCurveDataContent? GetMotorCurveDataProvider2UseForStandardMotor(IMotorCurveDataProvider motorCurveDataProvider, MotorProductData? motorProductData)
    {
        if (motorCurveDataProvider == null)
        {
            throw new ArgumentNullException(nameof(motorCurveDataProvider));
        }

        var curveDataInput = new StandardMotorCurveDataInput(motorProductData);
        var curveData = motorCurveDataProvider.GetMotorCurveData<StandardMotorCurveDataInput>();
        var mainCurve = curveData.GetMainCurveData(curveDataInput);
        CurveData? secondaryCurve = null;
        if (curveData.HasSecondaryCurveData(curveDataInput))
            secondaryCurve = curveData.GetSecondaryCurveData(curveDataInput);
        var maxCurves = curveData.GetAllMaxCurvesData(curveDataInput);

        // The three interpolation settings come from the product curves and are null when the
        // product data or its Curves is null.
        return new MotorCurveDataContent(mainCurve,
                                         secondaryCurve,
                                         motorProductData?.Curves?.InterpolationContinuousAllowed,
                                         motorProductData?.Curves?.InterpolationDirectionContinuous,
                                         motorProductData?.Curves?.InterpolationDirectionMax,
                                         maxCurves);
    }

    /// <summary>
    /// Linear motors always allow continuous interpolation and interpolate both the continuous and
    /// the max curves along X.
    /// </summary>
    public static IMotorCurveDataContent GetMotorCurveDataProvider2UseForLinearMotor(IMotorCurveDataProvider motorCurveDataProvider, LinearMotorProductData motorProductData)
    {
        var curveDataInput = new LinearMotorCurveDataInput(motorProductData);
        var curveData = motorCurveDataProvider.GetMotorCurveData<LinearMotorCurveDataInput>();
        var mainCurve = curveData.GetMainCurveData(curveDataInput);
        CurveData? secondaryCurve = null;
        if (curveData.HasSecondaryCurveData(curveDataInput))
            secondaryCurve = curveData.GetSecondaryCurveData(curveDataInput);
        var maxCurves = curveData.GetAllMaxCurvesData(curveDataInput);

        return new MotorCurveDataContent(
            mainCurve,
            secondaryCurve,
            true,
            InterpolationDirection.X,
            InterpolationDirection.X,
            maxCurves);
    }

    public static IMotorCurveDataContent? GetMotorCurveData(IMotorCurveDataProvider motorCurveDataProvider, MotorProductDataWithThermalParameter motorProductDataWithThermalParam, GearBoxProductData? gearboxProductData, StandardSupplySystem stdSupplySystem, double ambientTemperature, double terminalVoltage)
    {
        Precondition.IsNotNull(motorProductDataWithThermalParam?.MotorProductData, nameof(motorProductDataWithThermalParam.MotorProductData));

        // With no merged order number and options string, the thermal switch is not consulted at
        // all and the standard curves are used.
        if (motorProductDataWithThermalParam?.MotorProductData.OrderNumberAndShortOptionsMerged == null)
        {
            return GetMotorCurveDataProvider2UseForStandardMotor(motorCurveDataProvider, motorProductDataWithThermalParam?.MotorProductData);
        }
        // When the switch returns false, the standard route is taken even if thermal parameters
        // are present.
        if (ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParam, gearboxProductData))
        {
            return GetMotorCurveDataProvider2UseForThermalModel(motorCurveDataProvider, motorProductDataWithThermalParam, gearboxProductData, stdSupplySystem, ambientTemperature, terminalVoltage);
        }
        else
        {
            return GetMotorCurveDataProvider2UseForStandardMotor(motorCurveDataProvider, motorProductDataWithThermalParam.MotorProductData);
        }
    }
}
