namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Notifies all involved physical parameters.
/// </summary>
public enum PhysicalParameter
{
    #region Motion Parameters

    /// <summary>
    /// Represents "Delta Time" values.
    /// </summary>
    Time,

    /// <summary>
    /// Represents "Delta Distance" values.
    /// </summary>
    Distance,

    /// <summary>
    /// Represents "Speed" values.
    /// </summary>
    Speed,

    /// <summary>
    /// Represents "Acceleration" values.
    /// </summary>
    Acceleration,

    /// <summary>
    /// Represents "Jerk" values.
    /// </summary>
    Jerk,

    /// <summary>
    /// Represents "Time" values assigned to acceleration.
    /// </summary>
    AccelerationTime,

    /// <summary>
    /// Represents "Time" values assigned to declaration.
    /// </summary>
    DecelerationTime,

    /// <summary>
    /// Represents "Jerk at Acceleration Time" values.
    /// </summary>
    JerkAtAccelerationTime,

    /// <summary>
    /// Represents "Jerk at Declaration Time" values.
    /// </summary>
    JerkAtDecelerationTime,

    #endregion

    #region Load Parameters

    /// <summary>
    /// Represents "Mass" values.
    /// </summary>
    Mass,

    /// <summary>
    /// Represents "Moment of Inertia" values.
    /// </summary>
    Inertia,

    /// <summary>
    /// Represents "Axial Forces" values.
    /// </summary>
    AxialForce,

    /// <summary>
    /// Represents "Radial Force" values.
    /// </summary>
    RadialForce,

    /// <summary>
    /// Represents "Process Torque" values.
    /// </summary>
    ProcessTorque,

    /// <summary>
    /// Represents "Process Force" values.
    /// </summary>
    ProcessForce,

    #endregion

    #region Various

    /// <summary>
    /// Represents a deceleration value.
    /// </summary>
    Deceleration

    #endregion
};
