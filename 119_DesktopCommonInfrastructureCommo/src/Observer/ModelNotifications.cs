// Notification codes under the names 116's 24 V consumer-group event manager registers for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes that the CE, axis and DRIVE-CLiQ change-set observers (115, 100, 157) raise.
/// </summary>
public enum ModelNotifications
{
    /// <summary>A control unit was added to or removed from the control electronics group (115's group observer, on the group id).</summary>
    ControlElectronicsConsumerGroupChanged = 90001,

    /// <summary>An axis or line module was assigned to or removed from the control unit (115's control unit observer, on the unit id).</summary>
    ControlElectronicsAssignmentsChanged = 90101,

    /// <summary>A consumer group of the 24 V control electronics was created or removed (115's 24 V observer, on the device id).</summary>
    ControlelectronicsVariousCurrentConsumerChanged = 90150,

    /// <summary>A consumer was added to or removed from the 24 V control electronics (115's 24 V observer, on the device id).</summary>
    ControlelectronicsConsumerChanged = 90151,

    /// <summary>The control mode of the axis changed (100's axis observer).</summary>
    ControlModeChanged = 20014,

    /// <summary>The DRIVE-CLiQ data of the device that its check reads changed (157's DRIVE-CLiQ observer).</summary>
    StatusChanged = 91003,
}
