namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum Isolation
{
    /// <summary>
    /// None is the default for an unset insulation.
    /// </summary>
    None,
    PVC,
    XLPE,
    EPR,

    // Values that the control-panel parts (085-092) use.
    Butyl,
}
