// Notification codes raised on a control unit id, under the names the UI backends register for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes that 115's control unit change-set observer raises on the control unit id.
/// </summary>
public enum CuElectricalNotifications
{
    /// <summary>The hardware on the control unit (assignments, articles, terminal modules, hubs) changed, and with it its 24 V consumers.</summary>
    InternalAuxillary24VPowerConsumerChanged = 90100,

    /// <summary>Any data of the control unit changed (134's NotificationIds.CuAllChanged).</summary>
    TapPositionSet = 90112,
}
