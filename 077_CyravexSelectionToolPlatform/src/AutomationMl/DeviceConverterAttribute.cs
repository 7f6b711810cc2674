// Missing from the first commit: names the device type that an AutomationML device import converter handles (the V130 converters carry it).
using System;

namespace Cyravex.SelectionTool.Platform.AutomationMl;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class DeviceConverterAttribute : Attribute
{
    public DeviceConverterAttribute(string deviceTypeId)
    {
        DeviceTypeId = deviceTypeId;
    }

    public string DeviceTypeId { get; }
}
