/*
 * Shared StringUnit instances for free text and for AWG values.
 */
namespace Cyravex.Shared.Units;

internal readonly struct BaseStringUnits
{
    public static readonly StringUnit String = new("text");
    public static readonly StringUnit AmericanWireGauge = new("AWG");
}
