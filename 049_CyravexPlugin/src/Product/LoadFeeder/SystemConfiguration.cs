namespace Cyravex.Plugin.Product.LoadFeeder;

public enum SystemConfiguration
{
    /// <summary>
    /// Same members as IecSystemConfiguration, with None as default.
    /// </summary>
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

    // The main-circuit default of 016 IecInfeed (FeederDefaults).
    ThreePhase,
}
