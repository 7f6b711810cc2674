namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ElectricalStandard
{
    /// <summary>
    /// None is the default when no standard is set.
    /// </summary>
    None,
    IEC,
    UL,

    // The other version's name for IEC (016 and its users write it); the same value.
    Iec = IEC
}
