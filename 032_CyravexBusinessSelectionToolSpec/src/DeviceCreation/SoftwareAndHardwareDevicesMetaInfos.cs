/*
 * Carries the inputs for adding or removing a new hardware device together with a new software
 * device. The base receives the current device as its hardware device, the new software device
 * type, no existing software device and the connection type toward the current hardware device.
 * The remaining values are kept here as read-only properties.
 */
namespace Cyravex.Business.SelectionTool.Specific.DeviceCreation;

public class SoftwareAndHardwareDevicesMetaInfos : SoftwareDeviceMetaInfos
{
    public SoftwareAndHardwareDevicesMetaInfos(Model.Project project, Model.Device currentDevice, string newHardwareDeviceType,
        string newSoftwareDeviceType, string connectionTypeSoftwareDeviceToNewHardwareDevice,
        string connectionTypeSoftwareDeviceToCurrentHardwareDevice, Actions action) : base(project, currentDevice, newSoftwareDeviceType, null, action, connectionTypeSoftwareDeviceToCurrentHardwareDevice)
    {
        CurrentDevice = currentDevice;
        NewHardwareDeviceType = newHardwareDeviceType;
        // Holds the same string that the base stores as SoftwareDeviceType.
        NewSoftwareDeviceType = newSoftwareDeviceType;
        ConnectionTypeSoftwareDeviceToNewHardwareDevice = connectionTypeSoftwareDeviceToNewHardwareDevice;
        ConnectionTypeSoftwareDeviceToCurrentHardwareDevice = connectionTypeSoftwareDeviceToCurrentHardwareDevice;
    }

    public string ConnectionTypeSoftwareDeviceToCurrentHardwareDevice { get; }

    public string ConnectionTypeSoftwareDeviceToNewHardwareDevice { get; }

    public Model.Device CurrentDevice { get; }

    public string NewHardwareDeviceType { get; }

    public string NewSoftwareDeviceType { get; }
}
