namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ElectricalStandard
{
    /// <summary>
    /// None is the default when no standard is set.
    /// </summary>
    None,
    IEC,
    UL
}
