/*
 * Fixes the "device" action prefix for device events, and each subclass supplies the action name.
 */
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models.Device;

public abstract class DeviceTracking : Tracking
{
    protected DeviceTracking(DeviceTrackingData data) : base(data)
    {
    }

    protected override string GetActionPrefix() => "device";
}
