namespace Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

/// <summary>
/// Ids of the numeric attributes of a motor from another maker (and of the application requirements
/// entered with it); the alien motor stores each under its own graph property and unit.
/// </summary>
public enum AlienMotorAttributeId
{
    ReqMaxSpeed,
    ReqMaxVelocity,
    ReqBaseLoadWorkLoadFactor,
    ReqOverloadWorkLoadFactor,
    RatedPower,
    RatedTorque,
    RatedForce,
    MaxTorque,
    MaxForce,
    StaticTorque,
    StaticForce,
    RatedSpeed,
    VelocityAtRatedForce,
    MaxSpeed,
    VelocityAtMaxForce,
    MaxVelocity,
    RatedCurrent,
    MaxCurrent,
    Efficiency,
    StallCurrent,
    PolePitch,
    RatedFrequency,
    StrandResistanceCold,
    VoltageConstantAtColdMotorRotary,
    VoltageConstantAtColdMotorLinear,
    MinPulseFrequency
}
