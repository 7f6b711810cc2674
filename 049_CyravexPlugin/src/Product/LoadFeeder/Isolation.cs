namespace Cyravex.Plugin.Product.LoadFeeder;

public enum Isolation
{
    /// <summary>
    /// Same members as the ElectricalSettings Isolation enum.
    /// </summary>
    None,
    PVC,
    XLPE,
    EPR,

    // Values that the control-panel parts (085-092) use.
    Butyl,

    // The cable defaults of 016 (ElectricalLoadData, IecLoadDefaults).
    NYY,
    PvcIsolatedHalfCurve,
}
