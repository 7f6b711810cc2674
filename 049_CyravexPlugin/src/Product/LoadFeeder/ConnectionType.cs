using System.ComponentModel;

namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ConnectionType
{
    /// <summary>
    /// None has no Description; the other members carry their display text.
    /// </summary>
    None,

    [Description("Spring-loaded terminal")]
    SpringTypeTerminal,

    [Description("Screw-type terminal")]
    ScrewTerminal,

    // Values that the control-panel parts (085-092) use.
    ScrewAluminumConductor,
    ScrewCopperConductor,

    // The feeder defaults of 016 (FeederDefaultsIec, IecLoadFeederDefaults, FeederDefaultsUl, FeederData).
    [Description("Three-pole")]
    ThreePole,
    [Description("Ribbon cable")]
    RibbonCable,
    [Description("Star start")]
    Star_Start,
    // Connection kinds that 089's configurators offer: IEC feeder (DIL plug-in or fixed), UL feeder (direct online or
    // reversing) and load group circuit breaker (cable or busbar).
    DIL,
    Fixed,
    DOL,
    Reversing,
    Cable,
    Busbar,
    // The IEC/UL feeder defaults of 269's Dalrilin global settings (their fallback terminal kind).
    CrossMountingTerminal,
}
