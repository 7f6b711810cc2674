/*
 * Holds the cable and installation settings for one load feeder and converts them to and from a
 * string dictionary. The constructor fills in defaults, such as a 25 m copper NYY cable, for use
 * before any data is loaded. ToDictionary writes each property under its own name, and
 * FromDictionary reads the same keys back, so its output round-trips.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;

using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using static System.Globalization.CultureInfo;

public class ElectricalLoadData : IElectricalLoadData
{
    public ElectricalLoadData()
    {
        CableLength = ValueWithUnit.Create(25, Unit.Meter);
        CableType = Isolation.NYY;
        ConductorMaterial = ConductorMaterial.Copper;
        InstallationMethod = IecInstallationMethod.Method_C;
        NoOfLoadsInDuct = 2;
        UtilizationCategory = IecUtilizationCategory.A;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public ValueWithUnit CableLength { get; set; }
    public ConductorMaterial ConductorMaterial { get; set; }
    public Isolation CableType { get; set; }
    public IecInstallationMethod InstallationMethod { get; set; }
    public int NoOfLoadsInDuct { get; set; }
    public IecUtilizationCategory UtilizationCategory { get; set; }

    public void FromDictionary(Dictionary<string, string> data)
    {
        // Parses the text as meters in invariant culture, which matches how ToDictionary writes
        // it, so "25.5" reads the same on any machine.
        CableLength = ValueWithUnit.Create(data["CableLength"], Unit.Meter, InvariantCulture);
        // Each key read with the indexer must be present, or a KeyNotFoundException is thrown.
        // ConductorMaterial is the only optional key; when it is absent, the current value (Copper
        // by default) is kept.
        CableType = Parse<Isolation>(data["CableType"])!;
        if (data.ContainsKey(nameof(ConductorMaterial)))
        {
            ConductorMaterial = Parse<ConductorMaterial>(data["ConductorMaterial"])!;
        }
        InstallationMethod = Parse<IecInstallationMethod>(data["InstallationMethod"])!;
        NoOfLoadsInDuct = int.Parse(data["NoOfLoadsInDuct"], InvariantCulture);
        UtilizationCategory = Parse<IecUtilizationCategory>(data["UtilizationCategory"])!;
    }
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name. It also
    /// accepts numeric text such as "2".
    /// </summary>
    private T? Parse<T>(string value) where T : Enum
    {
        return (T)Enum.Parse(typeof(T), value);
    }

    public Dictionary<string, string> ToDictionary()
    {
        // Enums are stored by member name, so renaming a member stops older saved dictionaries
        // from loading.
        return new Dictionary<string, string>
        {
           [nameof(CableLength)] = CableLength.AsUnit(Unit.Meter).ToString(InvariantCulture),
           [nameof(CableType)] = CableType.ToString(),
           [nameof(InstallationMethod)] = InstallationMethod.ToString(),
           [nameof(NoOfLoadsInDuct)] = NoOfLoadsInDuct.ToString(InvariantCulture),
           [nameof(UtilizationCategory)] = UtilizationCategory.ToString(),
           [nameof(ConductorMaterial)] = ConductorMaterial.ToString()
        };
    }
}
