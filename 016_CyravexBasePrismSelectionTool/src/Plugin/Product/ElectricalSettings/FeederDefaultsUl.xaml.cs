/*
 * Holds the UL default settings for a feeder and round-trips them through a string dictionary. The
 * constructor gives every property a default. FromDictionary overwrites only the properties whose
 * keys are present, and ToDictionary writes every property back under the same key names. Enum
 * values are stored by name and read back with Enum.Parse. Temperatures are written and read in
 * degrees Celsius with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using StartType = Cyravex.Plugin.Product.ElectricalSettings.StartType;
using OverloadProtection = Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings;

public class FeederDefaultsUl : IFeederDefaultsUl
{
    public FeederDefaultsUl()
    {
        StartType = StartType.Direct;
        ConstructionType = ConstructionTypeUl.SiemensDalrilinSfBorder10A;
        OverloadProtection = OverloadProtection.EarlyTripping;
        CoordinationType = CoordinationType.CoordType1;
        // The default control circuit voltage is AC, with 24 V passed as both the minimum and the
        // maximum.
        ControlCircuitVoltage = new Voltage(VoltageType.Ac, ValueWithUnit.Create(24, Unit.Volt), ValueWithUnit.Create(24, Unit.Volt));
        ConnectionType = ConnectionType.RibbonCable;
        InstallationAltitude = InstallationAltitudeUl.LessThan1000;
        TemperatureInside = ValueWithUnit.Create(40, Unit.DegreeCentiGrade);
        NoOfLoadsInDuct = ValueWithUnit.Create(3, Unit.Number);
        MaximumTerminalTemperature = ValueWithUnit.Create(75, Unit.DegreeCentiGrade);
    }

    public StartType StartType { get; set; }
    public ConstructionTypeUl ConstructionType { get; set; }
    public OverloadProtection OverloadProtection { get; set; }
    public CoordinationType CoordinationType { get; set; }

    public Voltage ControlCircuitVoltage { get; set; }

    public ConnectionType ConnectionType { get; set; }
    public InstallationAltitudeUl InstallationAltitude { get; set; }
    public ValueWithUnit TemperatureInside { get; set; }
    public ValueWithUnit NoOfLoadsInDuct { get; set; }
    public ValueWithUnit MaximumTerminalTemperature { get; set; }

    /// <summary>
    /// Missing keys leave the current value untouched, so an empty dictionary keeps every default,
    /// and a null dictionary throws on the first ContainsKey. An enum string that matches no member
    /// throws from Enum.Parse, and properties assigned before that point keep their new values.
    /// </summary>
    public void FromDictionary(Dictionary<string, string> data)
    {
        if (data.ContainsKey("StartType"))
        {
            StartType = Parse<StartType>(data["StartType"]);
        }

        if (data.ContainsKey("ConstructionType"))
        {
            ConstructionType = Parse<ConstructionTypeUl>(data["ConstructionType"]);
        }

        if (data.ContainsKey("OverloadProtection"))
        {
            OverloadProtection = Parse<OverloadProtection>(data["OverloadProtection"]);
        }

        if (data.ContainsKey("CoordinationType"))
        {
            CoordinationType = Parse<CoordinationType>(data["CoordinationType"]);
        }

        // The voltage is rebuilt only when all three keys are present. If any one is missing, the
        // whole voltage, including its type, keeps its current value.
        if (data.ContainsKey("VoltageType") && data.ContainsKey("Maximum") && data.ContainsKey("Minimum"))
        {
            var voltageType = Parse<VoltageType>(data["VoltageType"]);
            // Both limits are read as volts with the invariant culture and passed to Voltage in
            // minimum, maximum order.
            ValueWithUnit minimum = ValueWithUnit.Create(data["Minimum"], Unit.Volt, CultureInfo.InvariantCulture);
            ValueWithUnit maximum = ValueWithUnit.Create(data["Maximum"], Unit.Volt, CultureInfo.InvariantCulture);
            ControlCircuitVoltage = new Voltage(voltageType, minimum, maximum);
        }

        if (data.ContainsKey("ConnectionType"))
        {
            ConnectionType = Parse<ConnectionType>(data["ConnectionType"]);
        }

        if (data.ContainsKey("InstallationAltitude"))
        {
            InstallationAltitude = Parse<InstallationAltitudeUl>(data["InstallationAltitude"]);
        }

        if (data.ContainsKey("TemperatureInside"))
        {
            TemperatureInside = ValueWithUnit.Create(data["TemperatureInside"], Unit.DegreeCentiGrade, CultureInfo.InvariantCulture);
        }

        if (data.ContainsKey("NoOfLoadsInDuct"))
        {
            NoOfLoadsInDuct = ValueWithUnit.Create(data["NoOfLoadsInDuct"], Unit.Number);
        }

        if (data.ContainsKey("MaximumTerminalTemperature"))
        {
            MaximumTerminalTemperature = ValueWithUnit.Create(data["MaximumTerminalTemperature"], Unit.DegreeCentiGrade, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Writes all twelve keys on every call, using the names FromDictionary looks for, so enum
    /// choices survive a ToDictionary then FromDictionary round trip by name.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "StartType", StartType.ToString() },
            { "ConstructionType", ConstructionType.ToString() },
            { "OverloadProtection", OverloadProtection.ToString() },
            { "CoordinationType", CoordinationType.ToString() },
            { "VoltageType", ControlCircuitVoltage.VoltageType.ToString() },
            { "Maximum", ControlCircuitVoltage.Maximum.ToString() },
            { "Minimum", ControlCircuitVoltage.Minimum.ToString() },
            { "ConnectionType", ConnectionType.ToString() },
            { "InstallationAltitude", InstallationAltitude.ToString() },
            { "TemperatureInside", TemperatureInside.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture) },
            { "NoOfLoadsInDuct", NoOfLoadsInDuct.ToString() },
            { "MaximumTerminalTemperature", MaximumTerminalTemperature.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture) },
        };
    }

    /// <summary>
    /// Enum.Parse here is case-sensitive and accepts a member name or a numeric string. For
    /// example, "Direct" gives StartType.Direct, and an unknown name throws ArgumentException.
    /// </summary>
    private T Parse<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value);
    }
}
