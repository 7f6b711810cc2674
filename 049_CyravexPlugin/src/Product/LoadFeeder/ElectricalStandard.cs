namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ElectricalStandard
{
    /// <summary>
    /// None is the default when no standard is set.
    /// </summary>
    None,
    IEC,
    UL,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Iec
}
