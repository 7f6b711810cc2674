/*
 * Holds UL infeed defaults (grounded wye system, a 240 V AC nominal voltage, 60 Hz and a 30 kA
 * rating) and round-trips them through a string dictionary. Unlike the quantities, the nominal
 * voltage is a MainCircuitVoltageUl enum value, so it is stored by member name rather than as a
 * number of volts. Missing keys keep their current values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings;

public class InfeedDefaultsUl : IInfeedDefaultsUl
{
    public InfeedDefaultsUl()
    {
        SystemConfiguration = SystemConfigurationUl.GroundedWye;
        NominalVoltage = MainCircuitVoltageUl.AC240;
        Frequency = ValueWithUnit.Create(60, Unit.Hertz);
        MaximumShortCircuitCurrentRating = ValueWithUnit.Create(30, Unit.KiloAmpere);
    }

    public SystemConfigurationUl SystemConfiguration { get; set; }
    public MainCircuitVoltageUl NominalVoltage { get; set; }
    public ValueWithUnit Frequency { get; set; }
    public ValueWithUnit MaximumShortCircuitCurrentRating { get; set; }

    public void FromDictionary(Dictionary<string, string> data)
    {
        if (data.ContainsKey("SystemConfiguration"))
        {
            SystemConfiguration = Parse<SystemConfigurationUl>(data["SystemConfiguration"]);
        }

        if (data.ContainsKey("NominalVoltage"))
        {
            // The stored string must name a MainCircuitVoltageUl member such as AC240. A plain
            // number would be taken by Enum.Parse as the enum's underlying value, not as volts.
            NominalVoltage = Parse<MainCircuitVoltageUl>(data["NominalVoltage"]);
        }

        if (data.ContainsKey("Frequency"))
        {
            Frequency = ValueWithUnit.Create(data["Frequency"], Unit.Hertz, CultureInfo.InvariantCulture);
        }

        if (data.ContainsKey("MaximumShortCircuitCurrentRating"))
        {
            MaximumShortCircuitCurrentRating = ValueWithUnit.Create(data["MaximumShortCircuitCurrentRating"], Unit.KiloAmpere, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Frequency and rating are converted to hertz and kiloamperes and formatted with the invariant
    /// culture, matching the units and culture FromDictionary uses to read them.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "SystemConfiguration", SystemConfiguration.ToString() },
            { "NominalVoltage", NominalVoltage.ToString() },
            { "Frequency", Frequency.AsUnit(Unit.Hertz).ToString(CultureInfo.InvariantCulture) },
            { "MaximumShortCircuitCurrentRating", MaximumShortCircuitCurrentRating.AsUnit(Unit.KiloAmpere).ToString(CultureInfo.InvariantCulture) }
        };
    }

    private T Parse<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value);
    }
}
