// Part of the assembly Siemens.Sizer.UnitHandling.Interfaces that no part held: the ids as the 2025_08 snapshot in
// 125 (V2025_08VersionObjects/LoadPersistenceObjects) stores them, with the same numbers, since projects persist them.
namespace Siemens.Sizer.UnitHandling.Ids;

/// <summary>
/// Values are stored numbers with gaps between ranges, for example 6 to 10 and 22 to 30; use these
/// explicit values, not positions.
/// </summary>
public enum UnitGroupId
{
    NotRelevant = 0,
    Mass = 1,
    Length = 2,
    ShaftHeight = 3,
    Current = 4,
    Period = 5,
    Percentage = 6,
    Power = 10,
    Voltage = 11,
    TemperatureThermoDynamic = 12,
    TemperatureCelsius = 13,
    Frequency = 14,
    Force = 15,
    PlaneAngle = 16,
    Pressure = 17,
    Energy = 18,
    Capacity = 19,
    Resistance = 20,
    MagneticFluxDensity = 21,
    Inductance = 22,
    Speed = 30,
    Acceleration = 31,
    Jerk = 32,
    RotationalSpeed = 33,
    AngularVelocity = 34,
    AngularAcceleration = 35,
    Density = 36,
    Torque = 37,
    MomentOfInertia = 38,
    Area = 39,
    ConveyorMass = 40,
    FlowRate = 41,
    ForcePerMass = 42,
    AngularJerk = 43,
    MemorySize = 50,
    /// <summary>
    /// Product-specific groups start at 100.
    /// </summary>
    Power4Products = 100,
    MomentOfInertia4Motor = 101,
    Capacity4Products = 102,
    Percentage4Products = 103,
    Velocity4Linear = 104,
    AirGap4Linear = 105
}
