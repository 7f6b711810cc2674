namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Notification ids of the load devices the load brokers register for. Availability codes are
/// raised on the axis id, parameter codes on the device id.
/// </summary>
public static class NotificationIds
{
    public const int LOAD_GROUP_LOAD_CYCLE_AVAILABILITY_CHANGED = 60001;
    public const int LOAD_GROUP_MECHANICAL_SYSTEM_AVAILABILITY_CHANGED = NotificationLoad.MechanicalSystemCreatedOrRemoved;
    public const int LOAD_GROUP_MOTION_PROFILE_AVAILABILITY_CHANGED = NotificationLoad.MotionProfileCreatedOrRemoved;

    /// <summary>A parameter set of the mechanical system changed.</summary>
    public const int MECHANICAL_SYSTEM_PARAMETER_CHANGED = 60301;

    /// <summary>The radial force data of the mechanical system changed.</summary>
    public const int LOAD_RADIAL_FORCE_CHANGED = 60305;

    /// <summary>The motion profile or its additional options changed.</summary>
    public const int MOTION_PROFILE_PARAMETER_CHANGED = 60409;

    /// <summary>The data of the load cycle changed.</summary>
    public const int LOAD_CYCLE_PARAMETER_CHANGED = 60500;

    /// <summary>The load distribution settings of the axis (gantry, main/sub) changed.</summary>
    public const int AXIS_LOAD_DISTRIBUTION_PARAMETER_CHANGED = 60600;

    /// <summary>The load distribution result object of the axis changed.</summary>
    public const int AXIS_LOAD_DISTRIBUTION_RESULT_OBJECT_CHANGED = 60601;
}
