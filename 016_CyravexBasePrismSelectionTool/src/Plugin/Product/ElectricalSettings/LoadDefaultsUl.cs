/*
 * Holds UL load defaults and round-trips them through a string dictionary: cable length, minimum
 * outside cross-section, outside temperature, loads per duct and maximum terminal temperature. The
 * cross-section is a CrossSectionUl enum stored by member name, while the other values are
 * quantities stored as numbers in fixed units. Missing keys leave current values unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings;

public class LoadDefaultsUl : ILoadDefaultsUl
{
    public ValueWithUnit CableLength { get; set; }
    public CrossSectionUl MinimumCableCrossSectionOutside { get; set; }
    public ValueWithUnit TemperatureOutside { get; set; }
    public ValueWithUnit NoOfLoadsInDuct { get; set; }
    public ValueWithUnit MaximumTerminalTemperature { get; set; }

    /// <summary>
    /// Defaults are 25 m of cable, AWG 14, 25 °C outside, three loads per duct and a 75 °C terminal
    /// limit.
    /// </summary>
    public LoadDefaultsUl()
    {
        CableLength = ValueWithUnit.Create(25, Unit.Meter);
        MinimumCableCrossSectionOutside = CrossSectionUl.Awg14;
        TemperatureOutside = ValueWithUnit.Create(25, Unit.DegreeCentiGrade);
        NoOfLoadsInDuct = ValueWithUnit.Create(3, Unit.Number);
        MaximumTerminalTemperature = ValueWithUnit.Create(75, Unit.DegreeCentiGrade);
    }

    /// <summary>
    /// Only the five keys below are read. The length and the load count are read without an
    /// explicit culture, and both temperatures use the invariant culture.
    /// </summary>
    public void FromDictionary(Dictionary<string, string> data)
    {
        if (data.ContainsKey("CableLength"))
        {
            CableLength = ValueWithUnit.Create(data["CableLength"], Unit.Meter);
        }

        if (data.ContainsKey("MinimumCableCrossSectionOutside"))
        {
            // Expects a CrossSectionUl member name such as "Awg14", which is what ToDictionary
            // writes.
            MinimumCableCrossSectionOutside = Parse<CrossSectionUl>(data["MinimumCableCrossSectionOutside"]);
        }

        if (data.ContainsKey("TemperatureOutside"))
        {
            TemperatureOutside = ValueWithUnit.Create(data["TemperatureOutside"], Unit.DegreeCentiGrade, CultureInfo.InvariantCulture);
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
    /// Enum.Parse is case-sensitive here and throws ArgumentException for a string that names no
    /// member.
    /// </summary>
    private T Parse<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value);
    }

    /// <summary>
    /// All four quantities, including the load count as Unit.Number, are converted to their units
    /// and formatted with the invariant culture.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "CableLength", CableLength.AsUnit(Unit.Meter).ToString(CultureInfo.InvariantCulture) },
            { "MinimumCableCrossSectionOutside", MinimumCableCrossSectionOutside.ToString() },
            { "TemperatureOutside", TemperatureOutside.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture) },
            { "NoOfLoadsInDuct", NoOfLoadsInDuct.AsUnit(Unit.Number).ToString(CultureInfo.InvariantCulture) },
            { "MaximumTerminalTemperature", MaximumTerminalTemperature.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture) }
        };
    }
}
