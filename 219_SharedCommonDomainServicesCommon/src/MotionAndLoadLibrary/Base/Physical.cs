/*
 * Enumerates the physical quantities a dynamics source carries: time, linear and rotative motion,
 * forces, torques, loads, electrical and gear-output quantities.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

public enum Physical
{
    Time,
    DistanceLinear,
    SpeedLinear,
    AccelerationLinear,
    JerkLinear,
    DistanceRotative,
    SpeedRotative,
    AccelerationRotative,
    JerkRotative,
    ProcessForce,
    ProcessTorque,
    FeedForce,
    Torque,
    Mass,
    Inertia,
    AxialForce,
    RadialForce,
    LeverAxialForce,
    LeverRadialForce,
    AngleAxialForce,
    AngleRadialForce,
    Voltage,
    Current,
    /// <summary>
    /// Undefined has the implicit value 23, not 0, so default(Physical) is Time.
    /// </summary>
    Undefined,
    FeedForceSlave,
    TorqueSlave,
    ElectricalTorque,
    SpeedAtGear1Output,
    SpeedAtGear2Output,
    TorqueAtGear1Output,
    TorqueAtGear2Output
}
