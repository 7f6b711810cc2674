namespace Shared.Motor.DomainModel.AlienMotor;

/// <summary>
/// Enum containing all data elements for an Alien motor
/// used in the full datalist, which contains all technical data for a motor like the rated power.
/// </summary>
public enum AlienMotorDataItem
{
    /// <summary>
    /// Values are implicit, counting from 0 in declaration order. Inserting or reordering an item
    /// changes the number of every later item.
    /// </summary>
    OrderNumber,

    ShortName,

    IsSiemens,

    Manufacturer,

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

    PoleCount,

    PolePitch,

    RatedFrequency,

    StrandResistanceCold,

    VoltageConstantAtColdMotorRotary,

    VoltageConstantAtColdMotorLinear,

    MinPulseFrequency,

    FrequencyAtMaxSpeed,

    // data items the alien motor checks of 255 (AlienMotorDataItemDependencies) name
    ContinuousCurrentRmsFactor,

    SpeedAtMaximumVoltage,

    RotorStatorResistance,

    MagnetizingInductance,

    MaximumTorque,

    MagnetizingCurrent,

    NoLoadSpeed,

    InducedVoltageConstant,

    ElectricalTimeConstant,

    NominalAirGapTorque,

    StatorInductance,

    LeakageCoefficient,

    StallTorque,

    StallCurrentRms,

    MaximumCurrentRms,

    NominalSlipFrequency,

    NominalMechanicalFrequency,

    SpeedLimitMaxInducedVoltage,

    MaximumInducedVoltage,

    OutputPulseFrequency,

    SignalType,

    PowerConnType
}
