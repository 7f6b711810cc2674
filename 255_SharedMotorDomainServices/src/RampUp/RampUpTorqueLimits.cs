namespace Shared.Motor.DomainServices.RampUp;

using Common.DomainModel.Commons.Curves;

/// <summary>
/// Limits for torque based on several
/// </summary>
public class RampUpTorqueLimits(
    ICurve2DAccessor motorMaxTorque,
    ICurve2DAccessor gearboxMaxTorque,
    ICurve2DAccessor torqueFromConverterMaxCurrent,
    ICurve2DAccessor torqueFromConverterMaxRegenerativeCurrent,
    ICurve2DAccessor torqueFromInfeedPower,
    ICurve2DAccessor torqueFromRegenerativeInfeedPower)
{
    /// <summary>
    /// Gets the maximum motor torque considering motor data
    /// </summary>
    public ICurve2DAccessor MotorMaxTorque { get; } = motorMaxTorque;

    /// <summary>
    /// Gets the maximum motor torque coonsidering mechanical options of the application
    /// </summary>
    public ICurve2DAccessor GearboxMaxTorque { get; } = gearboxMaxTorque;

    /// <summary>
    /// Gets the maximum torque for constant torque computed based on rated current of the converter
    /// </summary>
    /// <remarks>
    /// We use rated current of the converter since we want to be able to support 300% of the rated current
    /// </remarks>
    public ICurve2DAccessor TorqueFromConverterMaxCurrent { get; } = torqueFromConverterMaxCurrent;

    /// <summary>
    /// Gets the maximum torque for constant torque computed based on rated regenerative current of the converter
    /// </summary>
    public ICurve2DAccessor TorqueFromConverterMaxRegenerativeCurrent { get; } = torqueFromConverterMaxRegenerativeCurrent;

    /// <summary>
    /// Gets the maximum torque for constant power computed based on
    /// maximum drive power supported by the converter + motor voltage.
    /// </summary>
    public ICurve2DAccessor TorqueFromInfeedPower { get; } = torqueFromInfeedPower;

    /// <summary>
    /// Gets the maximum torque for constant power computed based on
    /// maximum regenerative drive power supported by the converter + motor voltage.
    /// </summary>
    public ICurve2DAccessor TorqueFromRegenerativeInfeedPower { get; } = torqueFromRegenerativeInfeedPower;
}
