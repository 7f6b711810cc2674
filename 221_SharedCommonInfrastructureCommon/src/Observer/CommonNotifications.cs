namespace Shared.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Notification codes shared across modules; each value must stay unique among all notification
/// constants.
/// </summary>
public static class CommonNotifications
{
    /// <summary>
    /// Indicates that the ConfigurationStatus has changed.
    /// </summary>
    public const int ConfigurationStatusChanged = 10009;

    /// <summary>
    /// Designates that the equipment identifiers or addresses have been modified within the configured drive system. It should be noted that whenever this notification is issued, it is advised to also invalidate the information about PROFIBUS/PROFINET addresses of devices before the notification is generated.
    /// </summary>
    public const int EquipmentIdentifierChanged = 10010;
}
