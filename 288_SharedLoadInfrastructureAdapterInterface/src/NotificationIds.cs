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

    // The load distribution settings of the axis, one code each, raised on the axis id. No observer in the
    // tree raises them yet; they take the next free codes of the load distribution block.

    /// <summary>The gantry selection of the axis changed.</summary>
    public const int IsGantrySelected = 60602;

    /// <summary>The number of motors of the load distribution changed.</summary>
    public const int NumberOfMotors = 60603;

    /// <summary>The maximum load distribution changed.</summary>
    public const int MaxLoadDistribution = 60604;

    /// <summary>The main/sub selection of the axis changed.</summary>
    public const int IsMainSub = 60605;

    /// <summary>The load distribution of the moving load (main/sub) changed.</summary>
    public const int LoadDistributionOfMovingLoad = 60606;

    /// <summary>The tension torque (main/sub) changed.</summary>
    public const int TensionTorque = 60607;

    /// <summary>The load distribution of the asymmetric payload (gantry) changed.</summary>
    public const int LoadDistributionOfAsymmetricPayload = 60608;
}
