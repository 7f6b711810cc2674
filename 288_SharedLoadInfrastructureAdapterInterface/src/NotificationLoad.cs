namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Notification ids raised on the axis when load devices are created or removed (see LoadChangeSetObserver).
/// </summary>
public static class NotificationLoad
{
    public const int MechanicalSystemCreatedOrRemoved = 60002;

    public const int MotionProfileCreatedOrRemoved = 60003;
}
