namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum InstallationAltitudeUl
{
    /// <summary>
    /// Altitude has a single UL member here.
    /// </summary>
    LessThan1000,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    LowerOrEqual2000m
}
