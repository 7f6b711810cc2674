/*
 * Graph keys for ramp-up inputs at the motor shaft, speed and torque limits, power limits, DC link
 * calculation options and chart position. All use nameof and share the RampUp prefix, so each key
 * text equals its identifier.
 */
namespace Shared.Common.Infrastructure.PropertyNames.RampUp;

public static class RampUpGraphPropertyNames
{
    public const string RampUpLoadInertiaAtMotorShaft = nameof(RampUpLoadInertiaAtMotorShaft);
    public const string RampUpCounterTorqueAtMotorShaft = nameof(RampUpCounterTorqueAtMotorShaft);
    public const string RampUpUseLoadAsAdditionalCounterTorque = nameof(RampUpUseLoadAsAdditionalCounterTorque);
    public const string RampUpMaxRampUpSpeed = nameof(RampUpMaxRampUpSpeed);
    public const string RampUpMechanicalTorqueLimit = nameof(RampUpMechanicalTorqueLimit);

    public const string RampUpUsedMaximumInfeedPower = nameof(RampUpUsedMaximumInfeedPower);
    public const string RampUpUsedMaximumRegenerativeOrBrakingPower = nameof(RampUpUsedMaximumRegenerativeOrBrakingPower);
    /// <summary>
    /// Ramp-up and ramp-down get separate keys for the DC link power calculation.
    /// </summary>
    public const string RampUpConsiderRampUpInDcLinkPowerCalculation = nameof(RampUpConsiderRampUpInDcLinkPowerCalculation);
    public const string RampUpConsiderRampDownInDcLinkPowerCalculation = nameof(RampUpConsiderRampDownInDcLinkPowerCalculation);

    public const string RampUpChartTransmissionChainPosition = nameof(RampUpChartTransmissionChainPosition);
}
