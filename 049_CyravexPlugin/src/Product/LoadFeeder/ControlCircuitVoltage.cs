/*
 * Each voltage except None has a DescriptionAttribute with its display text, and None is 0, the
 * default value.
 */
using System.ComponentModel;

namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ControlCircuitVoltage
{
    None,

    [Description("24V DC")]
    DC24,

    [Description("48V DC")]
    DC48,

    [Description("110V AC")]
    AC110,

    [Description("220V-240V AC")]
    AC220_240,

    [Description("340V-420 AC DC")]
    ACDC340_420
}
