/*
 * Holds IEC infeed defaults (TN-S system, 400 V, 50 Hz and a 30 kA maximum short-circuit rating)
 * and round-trips them through a string dictionary. FromDictionary overwrites only the properties
 * whose keys are present. ToDictionary writes all four, converting each quantity to a fixed unit
 * and formatting it with the invariant culture, which is the same culture FromDictionary reads
 * with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings;

public class InfeedDefaultsIec : IInfeedDefaultsIec
{
    public InfeedDefaultsIec()
    {
        SystemConfiguration = IecSystemConfiguration.TN_S;
        NominalVoltage = ValueWithUnit.Create(400, Unit.Volt);
        Frequency = ValueWithUnit.Create(50, Unit.Hertz);
        MaximumShortCircuitCurrentRating = ValueWithUnit.Create(30, Unit.KiloAmpere);
    }

    public IecSystemConfiguration SystemConfiguration { get; set; }
    public ValueWithUnit NominalVoltage { get; set; }
    public ValueWithUnit Frequency { get; set; }
    public ValueWithUnit MaximumShortCircuitCurrentRating { get; set; }

    public void FromDictionary(Dictionary<string, string> data)
    {
        if (data.ContainsKey("SystemConfiguration"))
        {
            SystemConfiguration = Parse<IecSystemConfiguration>(data["SystemConfiguration"]);
        }

        if (data.ContainsKey("NominalVoltage"))
        {
            NominalVoltage = ValueWithUnit.Create(data["NominalVoltage"], Unit.Volt, CultureInfo.InvariantCulture);
        }

        if (data.ContainsKey("Frequency"))
        {
            Frequency = ValueWithUnit.Create(data["Frequency"], Unit.Hertz, CultureInfo.InvariantCulture);
        }

        if (data.ContainsKey("MaximumShortCircuitCurrentRating"))
        {
            // The rating is read as kiloamperes. ToDictionary converts to kiloamperes before
            // writing, so a stored 30 comes back as 30 kA.
            MaximumShortCircuitCurrentRating = ValueWithUnit.Create(data["MaximumShortCircuitCurrentRating"], Unit.KiloAmpere, CultureInfo.InvariantCulture);
        }
    }

    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "SystemConfiguration", SystemConfiguration.ToString() },
            { "NominalVoltage", NominalVoltage.AsUnit(Unit.Volt).ToString(CultureInfo.InvariantCulture) },
            { "Frequency", Frequency.AsUnit(Unit.Hertz).ToString(CultureInfo.InvariantCulture) },
            { "MaximumShortCircuitCurrentRating", MaximumShortCircuitCurrentRating.AsUnit(Unit.KiloAmpere).ToString(CultureInfo.InvariantCulture) }
        };
    }

    /// <summary>
    /// An unknown configuration name throws ArgumentException from Enum.Parse, and none of the
    /// later keys are read.
    /// </summary>
    private T Parse<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value);
    }
}
