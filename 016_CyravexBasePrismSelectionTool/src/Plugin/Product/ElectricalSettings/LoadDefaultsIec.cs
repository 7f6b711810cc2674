/*
 * Holds IEC load defaults and round-trips them through a string dictionary. These cover
 * utilization category, cable length, minimum outside cross-section, outside temperature, loads
 * per duct, installation method, conductor material and insulation. The constructor sets every
 * property. FromDictionary replaces only the properties whose keys are present, and ToDictionary
 * writes all eight under matching names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using ConductorMaterial = Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings;

public class LoadDefaultsIec : ILoadDefaultsIec
{
    public UtilizationCategoryIec UtilizationCategory { get; set; }
    public ValueWithUnit CableLength { get; set; }
    public ValueWithUnit MinimumCableCrossSectionOutside { get; set; }
    public ValueWithUnit TemperatureOutside { get; set; }
    public ValueWithUnit NoOfLoadsInDuct { get; set; }
    public InstallationMethodIec InstallationMethod { get; set; }
    public ConductorMaterial ConductorMaterial { get; set; }
    public Isolation Isolation { get; set; }

    /// <summary>
    /// Defaults are AC3, 25 m of cable, 1.5 mm², 25 °C outside, one load per duct, installation
    /// method 1, copper conductors and PVC insulation.
    /// </summary>
    public LoadDefaultsIec()
    {
        UtilizationCategory = UtilizationCategoryIec.AC3;
        CableLength = ValueWithUnit.Create(25, Unit.Meter);
        MinimumCableCrossSectionOutside = ValueWithUnit.Create(1.5, Unit.SquareMilliMeter);
        TemperatureOutside = ValueWithUnit.Create(25, Unit.DegreeCentiGrade);
        NoOfLoadsInDuct = ValueWithUnit.Create(1, Unit.Number);
        InstallationMethod = InstallationMethodIec.Method1;
        ConductorMaterial = ConductorMaterial.Cu;
        Isolation = Isolation.PVC;
    }

    /// <summary>
    /// An empty dictionary keeps every current value. A bad enum name throws from Enum.Parse after
    /// earlier keys have already been applied.
    /// </summary>
    public void FromDictionary(Dictionary<string, string> data)
    {
        if (data.ContainsKey("UtilizationCategory"))
        {
            UtilizationCategory = Parse<UtilizationCategoryIec>(data["UtilizationCategory"]);
        }

        if (data.ContainsKey("CableLength"))
        {
            // Cable length is parsed with the invariant culture, matching how ToDictionary
            // writes it.
            CableLength = ValueWithUnit.Create(data["CableLength"], Unit.Meter, CultureInfo.InvariantCulture);
        }

        if (data.ContainsKey("MinimumCableCrossSectionOutside"))
        {
            // The invariant culture uses '.' as its decimal separator. The default 1.5 mm² is
            // therefore written as "1.5" and read back the same way whatever the machine culture
            // is.
            MinimumCableCrossSectionOutside = ValueWithUnit.Create(data["MinimumCableCrossSectionOutside"], Unit.SquareMilliMeter, CultureInfo.InvariantCulture);
        }

        if (data.ContainsKey("TemperatureOutside"))
        {
            TemperatureOutside = ValueWithUnit.Create(data["TemperatureOutside"], Unit.DegreeCentiGrade, CultureInfo.InvariantCulture);
        }

        if (data.ContainsKey("NoOfLoadsInDuct"))
        {
            // The count is read without an explicit culture, and ToDictionary writes it with
            // ValueWithUnit's own ToString.
            NoOfLoadsInDuct = ValueWithUnit.Create(data["NoOfLoadsInDuct"], Unit.Number);
        }

        if (data.ContainsKey("InstallationMethod"))
        {
            InstallationMethod = Parse<InstallationMethodIec>(data["InstallationMethod"]);
        }

        if (data.ContainsKey("ConductorMaterial"))
        {
            ConductorMaterial = Parse<ConductorMaterial>(data["ConductorMaterial"]);
        }

        if (data.ContainsKey("Isolation"))
        {
            Isolation = Parse<Isolation>(data["Isolation"]);
        }
    }

    /// <summary>
    /// Case-sensitive name or numeric lookup; an unmatched string throws ArgumentException.
    /// </summary>
    private T Parse<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value);
    }

    /// <summary>
    /// Each length, area and temperature is converted to the unit FromDictionary assumes before
    /// being formatted with the invariant culture.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "UtilizationCategory", UtilizationCategory.ToString() },
            { "CableLength", CableLength.AsUnit(Unit.Meter).ToString(CultureInfo.InvariantCulture) },
            { "MinimumCableCrossSectionOutside", MinimumCableCrossSectionOutside.AsUnit(Unit.SquareMilliMeter).ToString(CultureInfo.InvariantCulture) },
            { "TemperatureOutside", TemperatureOutside.AsUnit(Unit.DegreeCentiGrade).ToString(CultureInfo.InvariantCulture) },
            { "NoOfLoadsInDuct", NoOfLoadsInDuct.ToString() },
            { "InstallationMethod", InstallationMethod.ToString() },
            { "ConductorMaterial", ConductorMaterial.ToString() },
            { "Isolation", Isolation.ToString() }
        };
    }
}
