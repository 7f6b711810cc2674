/*
 * Device event whose action name "create" gives the identifier "device.create".
 */
namespace Cyravex.Base.Tracking.Models.Device.Create;

public class CreateDeviceTracking(DeviceTrackingData data) : DeviceTracking(data)
{
    protected override string GetActionName() => "create";
}
