namespace Cyravex.Plugin.Product.ElectricalSettings;

/// <summary>
/// None is the zero value, so an unset field reads as None.
/// </summary>
public enum IecSystemConfiguration
{
    None,
    TN_S,
    TN_C,
    TT,
    IT,

    // Values that the control-panel parts (085-092) use.
    Ac,
    Dc,
    EdgeConductor,
    NeutralEarthedStar,
    NonEarthedStar,
}
