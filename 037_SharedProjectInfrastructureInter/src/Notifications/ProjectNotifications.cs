using System;

namespace Shared.Project.Infrastructure.Interfaces.Notifications;

public static class ProjectNotifications
{
    /// <summary>
    /// Codes in this class must stay unique; a repeated value would make two different events
    /// indistinguishable to listeners.
    /// </summary>
    public const int GroupCreatedOrRemoved = 15010;
    public const int AxisCreatedOrRemoved = 15011;
    public const int NetworkCreatedOrRemoved = 15012;
    public const int DcLinkCreatedOrRemoved = 15013;
    public const int PowerSupply24VCreatedOrRemoved = 15014;

    /// <summary>
    /// The value 15015 stays reserved here, so new codes in this class must not reuse it while
    /// older subscribers may still listen for it.
    /// </summary>
    [Obsolete("Use AxisNotifications.FrequencyConverterCreatedOrRemoved instead")]
    public const int FrequencyConverterCreatedOrRemoved = 15015;

    /// <summary>
    /// Codes are grouped by hundreds and tens; 15016 to 15019 and 15023 are unassigned here.
    /// </summary>
    public const int MotionControlNetworkChanged = 15020;
    public const int DcLinkNameChanged = 15021;

    /// <summary>
    /// This notification is intended for components that need to update immediately upon any device changes,
    /// such as when a device is added, removed, or repositioned within the project hierarchy.
    /// Value indicates the new editor's index in the navigation tree
    /// </summary>
    public const int AnyDeviceChanged = 15022;
    /// <summary>
    /// Comparing the value against 15022 or 15025 would route a sorting change to the wrong
    /// handler.
    /// </summary>
    public const int SortingChanged = 15024;

    /// <summary>
    /// Filter for the drive overview has been changed, e.g. GroupBy or ViewMode
    /// </summary>
    public const int DriveOverviewFilterChanged = 15025;

    /// <summary>
    /// A device with a controller has been changed(name, type, revision, etc.)
    /// </summary>
    public const int MotionControllerChanged = 15026;

    /// <summary>
    /// Value indicates the position of the selected drive(0 = Master or Drive(if count == 1), 1 = Slave)
    /// </summary>
    public const int DoubleMotorModuleSelectionChanged = 15100;
}
