using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.VoltageData;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

/// <summary>
/// Interface for STF-IndependentGearboxLibrary
/// </summary>
public interface ILinearMotorEnvironmentalAdjustments
{
    /// <summary>
    /// Determines the adjusted motor data.
    /// </summary>
    /// <param name="productData">The product data linear.</param>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="motorCurveDataContentForStf">Object containing essential characteristics of the internally used MotorCurveDataContent for Stf</param>
    /// <param name="voltageData">The terminal voltage for the product data.</param>
    /// <param name="dimSpecs">The environmental adjustments from dimension specifications.</param>
    /// <param name="coverType">Linear motor cover type</param>
    /// <returns>Adjusted motor technological data</returns>
    LinearMotorDataAdjusted DetermineAdjustedMotorData(
        LinearMotorDataForEnvironmentalAdjustments productData,
        IMotorCurveDataContent motorCurveDataContent,
        IMotorCurveDataContent motorCurveDataContentForStf,
        IMotorOrDriveSystemVoltageData voltageData,
        LinearMotorDimSpecs dimSpecs,
        int? coverType);
}
