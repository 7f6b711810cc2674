using System.ComponentModel;

namespace Cyravex.Plugin.Product.LoadFeeder;

public enum OverloadProtection
{
    /// <summary>
    /// None has no Description; the other members carry their display text.
    /// </summary>
    None,

    [Description("In MCB")]
    InMCB,

    [Description("Thermal overload relay")]
    ThermalOverloadRelay,

    [Description("Electronic overload relay")]
    ElectronicalOverloadRelay,

    [Description("Simocode")]
    Simocode,

    // The load-feeder default that 016 FeederData sets.
    [Description("Cable protection")]
    CableProtection,

    // The overload protection integrated in the device, a value of 269's Dalrilin feeder defaults.
    Integrated,
}
