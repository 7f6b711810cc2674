/*
 * Holds a device's name, maximum width, failsafe flag, free-text network type and device type, all
 * fixed by the constructor because the setters are private.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

internal class DeviceInfo
{
    public DeviceInfo(string name, double maxWidth, bool failsafe, string networkType, DeviceType deviceType)
    {
        DeviceType = deviceType;
        Name = name;
        MaxWidth = maxWidth;
        Failsafe = failsafe;
        NetworkType = networkType;
    }

    public DeviceType DeviceType { get; private set; }
    public bool Failsafe { get; private set; }
    public double MaxWidth { get; private set; }
    public string Name { get; private set; }
    public string NetworkType { get; private set; }
}
