/*
 * Values 0 to 5 match LoadFeeder.StartType, and only those carry a Description attribute.
 */
using System.ComponentModel;

namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum StartType
{
    None,

    [Description("Direct")]
    Direct,

    [Description("Direct with Semiconductor")]
    DirectWithSemiconductor,

    [Description("Reversing")]
    Reversing,

    [Description("Reversing with Semiconductor")]
    ReversingWithSemiconductor,

    [Description("Star Delta")]
    StarDelta,

    // Values that the control-panel parts (085-092) use.
    FullVoltage,
    /// <summary>
    /// Later members do not match LoadFeeder.StartType: SoftStarter is 7 here but 6 there, so
    /// convert by name, not by integer.
    /// </summary>
    SoftStarter,
    ReducedVoltage,
    Frequency,
}
