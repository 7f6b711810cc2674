using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.VoltageData;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Interface for STF-IndependentGearboxLibrary
/// </summary>
public interface IMotorEnvironmentalAdjustments
{
    /// <summary>
    /// Determines the maximum speed from the mechanical brake and maximum speed from options.
    /// </summary>
    /// <param name="maxSpeedFromMechanicalBrake">The maximum speed from the mechanical brake.</param>
    /// <param name="maxSpeedFromOptions">The maximum speed from options.</param>
    /// <returns>Maximum speed from mechanical brake, options or from both.</returns>
    SZDouble? DetermineMaxSpeedFromOptions(SZDouble? maxSpeedFromMechanicalBrake, SZDouble? maxSpeedFromOptions);

    /// <summary>
    /// Determines the adjusted motor data.
    /// </summary>
    /// <param name="productData">The product data.</param>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="voltageData">The terminal voltage for the product data.</param>
    /// <param name="controlMode">The control mode can be Vector but also V/f control.</param>
    /// <param name="isDriveSystem">Identification if the product is a drive system</param>
    /// <returns>Adjusted motor technological data</returns>
    MotorDataAdjusted DetermineAdjustedMotorData(
       MotorDataForEnvironmentalAdjustments productData,
       IMotorCurveDataContent motorCurveDataContent,
       IMotorOrDriveSystemVoltageData? voltageData,
       ControlMode? controlMode,
       bool isDriveSystem);

    /// <summary>
    /// Determines the adjusted motor data.
    /// </summary>
    /// <param name="productData">The product data.</param>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="voltageData">The terminal voltage for the product data.</param>
    /// <param name="maxValuesFromOptions">The maximum values from options.</param>
    /// <param name="controlMode">The control mode can be Vector but also V/f control.</param>
    /// <param name="freqConvMaxDcLinkVoltage">The maximum possible voltage for the converter.</param>
    /// <param name="isDriveSystem">Identification if the product is a drive system</param>
    /// <returns>Adjusted motor technological data</returns>
    MotorDataAdjusted DetermineAdjustedMotorData(
        MotorDataForEnvironmentalAdjustments productData,
        IMotorCurveDataContent motorCurveDataContent,
        IMotorOrDriveSystemVoltageData? voltageData,
        MaxValuesFromOptionsForDataAdjustments maxValuesFromOptions,
        ControlMode? controlMode,
        double? freqConvMaxDcLinkVoltage,
        bool isDriveSystem);

    /// <summary>
    /// Determines the adjusted motor data.
    /// </summary>
    /// <param name="productData">The product data.</param>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="motorCurveDataContentForStf">Object containing essential characteristics of the internally used MotorCurveDataContent for Stf</param>
    /// <param name="voltageData">The terminal voltage for the product data.</param>
    /// <param name="controlMode">The control mode can be Vector but also V/f control.</param>
    /// <param name="isDriveSystem">Identification if the product is a drive system</param>
    /// <returns>Adjusted motor technological data</returns>
    MotorDataAdjusted DetermineAdjustedMotorData(
        MotorDataForEnvironmentalAdjustments productData,
        IMotorCurveDataContent motorCurveDataContent,
        IMotorCurveDataContent motorCurveDataContentForStf,
        IMotorOrDriveSystemVoltageData? voltageData,
        MaxValuesFromOptionsForDataAdjustments maxValuesFromOptions,
        ControlMode? controlMode,
        double? freqConvMaxDcLinkVoltage,
        bool isDriveSystem);

    /// <summary>
    /// Gets the correction factor horizontal for displaying the continuous curve
    /// </summary>
    /// <returns>factor for displaying</returns>
    double GetCorrectionFactorHorizontal4ContinuousCurve();

    /// <summary>
    /// Calculate the speedX0 point speed from product data method.
    /// </summary>
    /// <param name="freqConvMaxDcLinkVoltage">The maximum possible voltage for the converter.</param>
    /// <param name="maxSpeedFromProductData410V">The maximum speed from product data 410V.</param>
    /// <param name="maxSpeedFromProductData820V">The maximum speed from product data 820V.</param>
    /// <returns>Maximum speed from product data or maximum speed from product data 820V.</returns>
    SZDouble? DetermineMaxSpeedWithoutVpmFromProductData(
        double? freqConvMaxDcLinkVoltage,
        SZDouble? maxSpeedFromProductData410V,
        SZDouble? maxSpeedFromProductData820V);
}
