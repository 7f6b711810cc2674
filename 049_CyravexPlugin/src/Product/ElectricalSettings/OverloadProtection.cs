using System.ComponentModel;

namespace Cyravex.Plugin.Product.ElectricalSettings;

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

    // The UL feeder default that 016 FeederDefaultsUl sets.
    [Description("Early tripping")]
    EarlyTripping,

    // The overload protection integrated in the device, a value of 269's Dalrilin feeder defaults.
    Integrated,
}
