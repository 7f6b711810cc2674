/*
 * Wraps a device update, holding the device type and notes, together with the action to apply.
 * Both objects take their values only through their constructors.
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class DeviceModification
{
    public DeviceModification(DeviceUpdate device, string action)
    {
        Device = device;
        Action = action;
    }

    public string Action { get; }

    public DeviceUpdate Device { get; }
}

public class DeviceUpdate
{
    public DeviceUpdate(string deviceType, string deviceNotes)
    {
        DeviceType = deviceType;
        DeviceNotes = deviceNotes;
    }

    public string DeviceType { get; set; }

    public string DeviceNotes { get; set; }
}
