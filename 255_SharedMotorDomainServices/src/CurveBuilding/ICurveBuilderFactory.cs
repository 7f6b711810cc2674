using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.DomainServices.CurveBuilding;

/// <summary>
/// Defines a factory for the curve builders
/// </summary>
public interface ICurveBuilderFactory
{
    /// <summary>
    /// Creates the curve builder for the rated point
    /// </summary>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="motorTechnology">Motor technology</param>
    /// <param name="hasInterpolationCurve">Has the product and mounting position interpolation curve</param>
    /// <param name="terminalVoltage">actual terminal voltage</param>
    /// <returns>curve builder for the rated point</returns>
    ICurveBuilder4Continuous Create4Continuous(
        IMotorCurveDataContent motorCurveDataContent,
        MotorTechnology motorTechnology,
        bool hasInterpolationCurve,
        double terminalVoltage);

    /// <summary>
    /// Creates the curve builder for the peak point
    /// </summary>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="motorTechnology">Motor technology</param>
    /// <param name="hasInterpolationCurve">Has the product and mounting position interpolation curve</param>
    /// <param name="terminalVoltage">actual terminal voltage</param>
    /// <returns>curve builder for the peak point</returns>
    ICurveBuilder4Max Create4Max(
        IMotorCurveDataContent motorCurveDataContent,
        MotorTechnology motorTechnology,
        bool hasInterpolationCurve,
        double terminalVoltage);

    /// <summary>
    /// Creates the curve builder for the peak point for extra low voltage motors / drive systems
    /// </summary>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="motorTechnology">Motor technology</param>
    /// <param name="hasInterpolationCurve">Has the product and mounting position interpolation curve</param>
    /// <param name="terminalVoltage">actual terminal voltage</param>
    /// <returns>curve builder for the peak point</returns>
    ICurveBuilder4Max Create4MaxExtraLowVoltage(
        IMotorCurveDataContent motorCurveDataContent,
        MotorTechnology motorTechnology,
        bool hasInterpolationCurve,
        double terminalVoltage);

    /// <summary>
    /// Creates the curve builder for the voltage limit
    /// </summary>
    /// <param name="motorCurveDataContent">Object containing essential characteristics of the internally used MotorCurveDataContent</param>
    /// <param name="motorTechnology">Motor technology</param>
    /// <param name="hasInterpolationCurve">Has the product and mounting position interpolation curve</param>
    /// <param name="terminalVoltage">actual terminal voltage</param>
    /// <param name="isDriveSystem"> Is it a drive system</param>
    /// <returns>curve builder for the voltage limit</returns>
    ICurveBuilder4VoltageLimit Create4VoltageLimit(
        IMotorCurveDataContent motorCurveDataContent,
        MotorTechnology motorTechnology,
        bool hasInterpolationCurve,
        double terminalVoltage,
        bool isDriveSystem);
}
