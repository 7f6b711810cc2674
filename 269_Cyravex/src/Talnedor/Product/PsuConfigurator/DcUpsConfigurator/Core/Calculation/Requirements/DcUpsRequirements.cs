/*
 * Collects the DC-UPS sizing inputs for a device. For reads each value from the device's
 * UpsProperties keys and converts it to its unit. An absent key yields a null value of that unit,
 * except for current and buffer time, which take the caller's fallbacks. The copy constructor
 * copies all six properties.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;

internal class DcUpsRequirements
{
    public DataConnector ConnectionType { get; set; }

    public ValueWithUnit Current { get; set; }
    public ValueWithUnit Duration { get; set; }
    public ValueWithUnit MinimumBufferVoltage { get; set; }
    public ValueWithUnit TargetLifeTime { get; set; }
    public ValueWithUnit AmbientTemperature { get; set; }

    public static DcUpsRequirements For(Device device, ValueWithUnit? fallbackCurrent = null,
        ValueWithUnit? fallbackDuration = null)
    {
        // Without caller fallbacks these become null values in amperes and seconds, so an absent
        // key still yields a value that has a unit.
        fallbackCurrent ??= ValueWithUnit.CreateNull(Unit.Ampere);
        fallbackDuration ??= ValueWithUnit.CreateNull(Unit.Second);
        var requirements = new DcUpsRequirements();

        requirements.AmbientTemperature = device.GetKeyValueAsDouble("UpsProperties.AmbientTemperature")
            ?.As(Unit.DegreeCentiGrade) ?? ValueWithUnit.CreateNull(Unit.DegreeCentiGrade);
        requirements.ConnectionType =
            ParseConnectionType(device.GetProperty("UpsProperties.Communication")?.ToString() ?? string.Empty);
        requirements.Current = device.GetKeyValueAsDouble("UpsProperties.LoadCurrent")?.As(Unit.Ampere) ??
                               fallbackCurrent;
        // Buffer time is read as an integer number of seconds, while the load current is read as a
        // double.
        requirements.Duration = device.GetKeyValueAsInt("UpsProperties.BufferTime")?.As(Unit.Second) ??
                                fallbackDuration;
        requirements.MinimumBufferVoltage = device.GetKeyValueAsInt("UpsProperties.MinimalBufferVoltage")
            ?.As(Unit.Volt) ?? ValueWithUnit.CreateNull(Unit.Volt);
        requirements.TargetLifeTime =
            ParseLifetime(device.GetProperty("UpsProperties.TargetLifetime")?.ToString() ?? string.Empty);
        return requirements;
    }

    /// <summary>
    /// Both "Neu" and any text that is not an integer, including a missing property, map to 0
    /// years.
    /// </summary>
    private static ValueWithUnit ParseLifetime(string lifeTimeProperty) =>
        lifeTimeProperty == "Neu" || !int.TryParse(lifeTimeProperty, out var intResult)
            ? 0.As(Unit.Year)
            : intResult.As(Unit.Year);

    /// <summary>
    /// Exact, case-sensitive match; anything else, such as a missing property, gives
    /// DataConnector.None.
    /// </summary>
    private static DataConnector ParseConnectionType(string connectionProperty) => connectionProperty switch
    {
        "USB" => DataConnector.Usb,
        "PROFINET" => DataConnector.Profinet,
        _ => DataConnector.None
    };

    public DcUpsRequirements()
    {
    }

    public DcUpsRequirements(DcUpsRequirements fromRequirements)
    {
        AmbientTemperature = fromRequirements.AmbientTemperature;
        ConnectionType = fromRequirements.ConnectionType;
        Current = fromRequirements.Current;
        Duration = fromRequirements.Duration;
        MinimumBufferVoltage = fromRequirements.MinimumBufferVoltage;
        TargetLifeTime = fromRequirements.TargetLifeTime;
    }
}
