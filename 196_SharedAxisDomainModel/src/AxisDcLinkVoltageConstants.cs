/*
 * Holds fixed DC-link voltage limits and multipliers as C# constants, whose values are compiled
 * into any assembly that references them.
 */
namespace Shared.Axis.DomainModel;

public static class AxisDcLinkVoltageConstants
{
    public const double MaxDclinkVoltage = 720;
    public const double MaxDclinkVoltageChassis = 1080;
    public const double SmartMultiplier = 1.35;
    public const double ActiveMultiplier = 1.5;
    public const double ActiveMinVoltage = 600;
    public const double ActiveMediumVoltage = 625;
}
