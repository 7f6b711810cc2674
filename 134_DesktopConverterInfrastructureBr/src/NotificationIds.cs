// Notification codes that the converter brokers register for, under the names their callers use (missing from the first commit).
namespace Desktop.Converter.Infrastructure.Broker;

/// <summary>
/// Codes the converter brokers watch. Each value is the code this tree raises for the change: the
/// axis codes of 100's axis change-set observer, the control unit code the converter controllers
/// of 141 watch, and the project-group code for DC links created or removed.
/// </summary>
public enum NotificationIds
{
    /// <summary>Raised on the axis when a motor module is created on it or removed from it.</summary>
    MotorCreatedOrRemoved = 20004,

    /// <summary>Raised on the axis when its control unit assignment changes.</summary>
    AxisCuAssigned = 20030,

    /// <summary>Raised on the control unit for any change of its data.</summary>
    CuAllChanged = 90112,

    /// <summary>Existence entries on the project group for DC links created or removed.</summary>
    DCLinkCreatedOrRemoved = 15013,
}
