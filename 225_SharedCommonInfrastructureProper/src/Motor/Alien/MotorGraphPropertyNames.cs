/*
 * Graph keys for the motor data in this namespace. They cover selection flags, required speeds and
 * load factors, identity fields, rated and maximum ratings, electrical constants, and cable,
 * signal and safety encoder options. Every value comes from nameof, so each key equals its
 * identifier and renaming a constant renames its key.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Motor.Alien;

public static class MotorGraphPropertyNames
{
    /// <summary>
    /// Has the same text as Motor.MotorGraphPropertyNames.MotorSolution, so both resolve to one key
    /// string.
    /// </summary>
    public const string MotorSolution = nameof(MotorSolution);
    public const string MotorTechnology = nameof(MotorTechnology);
    public const string OutputPulseFrequencyIsSelected = nameof(OutputPulseFrequencyIsSelected);
    public const string PowerConnIsSelected = nameof(PowerConnIsSelected);
    public const string SignalConnIsSelected = nameof(SignalConnIsSelected);
    public const string SpeedLimitMaxInducedVoltageIsSelected = nameof(SpeedLimitMaxInducedVoltageIsSelected);
    public const string RequiredMaximumSpeed = nameof(RequiredMaximumSpeed);
    public const string RequiredMaximumVelocity = nameof(RequiredMaximumVelocity);
    public const string RequiredBaseLoadWorkLoadFactor = nameof(RequiredBaseLoadWorkLoadFactor);
    public const string RequiredOverloadWorkLoadFactor = nameof(RequiredOverloadWorkLoadFactor);
    public const string MotorOrderNumber = nameof(MotorOrderNumber);
    public const string MotorShortName = nameof(MotorShortName);
    public const string IsSiemens = nameof(IsSiemens);
    public const string Manufacturer = nameof(Manufacturer);
    /// <summary>
    /// Ratings come in rotary and linear forms. Torque and speed keys go with force and velocity
    /// keys, for example RatedTorque with RatedForce and RatedSpeed with VelocityAtRatedForce.
    /// VoltageConstantAtColdMotorRotary and VoltageConstantAtColdMotorLinear split the same way.
    /// </summary>
    public const string RatedPower = nameof(RatedPower);
    public const string RatedTorque = nameof(RatedTorque);
    public const string RatedForce = nameof(RatedForce);
    public const string MaxTorque = nameof(MaxTorque);
    public const string MaxForce = nameof(MaxForce);
    public const string StaticTorque = nameof(StaticTorque);
    public const string StaticForce = nameof(StaticForce);
    public const string RatedSpeed = nameof(RatedSpeed);
    public const string VelocityAtRatedForce = nameof(VelocityAtRatedForce);
    public const string MaxSpeed = nameof(MaxSpeed);
    public const string VelocityAtMaxForce = nameof(VelocityAtMaxForce);
    public const string MaxVelocity = nameof(MaxVelocity);
    public const string RatedCurrent = nameof(RatedCurrent);
    public const string MaxCurrent = nameof(MaxCurrent);
    public const string StallCurrent = nameof(StallCurrent);
    public const string Efficiency = nameof(Efficiency);
    public const string PoleCount = nameof(PoleCount);
    public const string PolePitch = nameof(PolePitch);
    public const string RatedFrequency = nameof(RatedFrequency);
    public const string StrandResistanceCold = nameof(StrandResistanceCold);
    public const string VoltageConstantAtColdMotorRotary = nameof(VoltageConstantAtColdMotorRotary);
    public const string VoltageConstantAtColdMotorLinear = nameof(VoltageConstantAtColdMotorLinear);
    public const string MinPulseFrequency = nameof(MinPulseFrequency);
    public const string PowerCableVariant = nameof(PowerCableVariant);
    public const string PowerCableConnector = nameof(PowerCableConnector);
    public const string PowerCableCrossSection = nameof(PowerCableCrossSection);
    public const string SignalType = nameof(SignalType);    
    public const string SignalConnector = nameof(SignalConnector);
    /// <summary>
    /// The two safety keys are separate: one for single safety encoder use and one for dual-encoder
    /// safety.
    /// </summary>
    public const string UsableAsSingleSafetyEncoder = nameof(UsableAsSingleSafetyEncoder);
    public const string UsableForDualEncoderSafety = nameof(UsableForDualEncoderSafety);
}
