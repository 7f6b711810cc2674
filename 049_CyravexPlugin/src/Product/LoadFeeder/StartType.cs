/*
 * Values 0 to 5 match ElectricalSettings.StartType, but SoftStarter is 6 here and 7 there, so
 * convert by name, not by integer.
 */
using System.ComponentModel;

namespace Cyravex.Plugin.Product.LoadFeeder;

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
    SoftStarter,
    VFD,
    ReversingContactorWithStarDelta,
    SpringReturnStarDelta,
}
