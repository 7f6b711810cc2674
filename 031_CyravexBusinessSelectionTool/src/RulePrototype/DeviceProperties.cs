/*
 * Reads rule-relevant properties from the wrapped device on every access and substitutes defaults
 * for missing values.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype;

using Cyravex.Graph;
using Model;
using Shared.Units;

public class DeviceProperties(Device device) : IDeviceProperties
{
    public bool IsFailsafe => device.GetProperty("Failsafe").IsTruthy();

    public bool IsInstallationPositionVertical => GetIsInstallationPositionVertical();

    public ValueWithUnit MaxTemperature => GetMaxTemperature();
    public bool IsMotionControl => device.GetProperty("MotionEnabled").IsTruthy();

    /// <summary>
    /// A missing slot count is reported as 4, whereas ActiveBackplaneBusHelper treats a missing
    /// count as 0.
    /// </summary>
    public int GetActiveBackplaneBusSlots() => device.GetKeyValueAsInt("ActiveBackplaneBusSlots") ?? 4;

    private bool GetIsInstallationPositionVertical()
    {
        var installationPosition =  device["InstallationPosition"] as string;

        // A missing or empty value, or one that is not a string, counts as vertical. Any text
        // other than "vertical" counts as not vertical.
        if (string.IsNullOrEmpty(installationPosition))
        {
            // null means vertical
            return true;
        }

        return installationPosition == "vertical";
    }

    private ValueWithUnit GetMaxTemperature()
    {
        var temperature = device.GetKeyValueAsInt("TemperatureMax");

        if (temperature is not null)
        {
            return ValueWithUnit.Create(temperature.Value, Unit.DegreeCentiGrade);
        }

        // Without a TemperatureMax value, this returns a null value in degrees Celsius rather than
        // a null reference.
        return ValueWithUnit.CreateNull(Unit.DegreeCentiGrade);
    }
}
