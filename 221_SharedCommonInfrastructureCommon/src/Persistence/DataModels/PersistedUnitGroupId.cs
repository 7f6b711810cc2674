/*
 * Numbers unit groups explicitly and leaves gaps between ranges: 1 to 22, 30 to 43, 50, and 100 to
 * 105. NotRelevant is 0, which is also the value of an unset enum field.
 */
namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public enum PersistedUnitGroupId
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
    /// The members from 100 upward have their own values and are not aliases of Power,
    /// MomentOfInertia, Capacity, Percentage or Speed.
    /// </summary>
    Power4Products = 100,
    MomentOfInertia4Motor = 101,
    Capacity4Products = 102,
    Percentage4Products = 103,
    Velocity4Linear = 104,
    AirGap4Linear = 105
}
