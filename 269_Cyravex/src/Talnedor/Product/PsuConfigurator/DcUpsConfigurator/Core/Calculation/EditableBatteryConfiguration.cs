/*
 * Holds one battery configuration built by the CSV loader and decides whether it meets a set of
 * requirements. Fulfills checks category, exact minimum buffer voltage and main-module match
 * first, and only then computes a buffer time from the capacity map and compares it with the
 * required duration.
 */
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Extensions;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;

internal class EditableBatteryConfiguration : IBatteryConfiguration
{
    /// <summary>
    /// Every computed buffer time is multiplied by this, giving 90 percent of the capacity-based
    /// value.
    /// </summary>
    private const double ScalingFactor = 0.9;
    /// <summary>
    /// Added to the load current before each lookup, so a 0.85 A load is looked up at 1.0 A.
    /// </summary>
    private static readonly ValueWithUnit ConstantBaseLoad = 0.15.As(Unit.Ampere);

    public string Mlfb { get; set; } = string.Empty;
    public HashSet<string> SuitableForMainModuleMlfbs { get; set; } = new();
    public BatteryParametersToCapacityMap Capacities { get; } = new();
    public int Count { get; set; }
    public int Priority { get; set; }
    public ValueWithUnit TotalCapacity { get; set; }
    public ValueWithUnit MinimumBufferVoltage { get; set; }
    public ConfigurationType Category { get; set; }

    public bool Fulfills(BatteryRequirements requirements)
    {
        if (requirements.Category != Category)
            return false;

        if (requirements.MinimumBufferVoltage != MinimumBufferVoltage)
            return false;

        if (!IsForMainModule(requirements.SuitableForMainModuleMlfb))
            return false;

        return FulfillsBufferTimeRequirement(requirements);
    }

    /// <summary>
    /// An empty or null main-module Mlfb matches every configuration.
    /// </summary>
    public bool IsForMainModule(string mainModuleMlfb) => string.IsNullOrEmpty(mainModuleMlfb)
        ? true
        : SuitableForMainModuleMlfbs.Contains(mainModuleMlfb);

    public ValueWithUnit BufferTimeInSecondsFor(
        ValueWithUnit targetLifeTime,
        ValueWithUnit current,
        ValueWithUnit ambientTemperature)
    {
        var totalCurrent = current + ConstantBaseLoad;
        // Returns a null value, not zero, when the temperature has no data or the total current
        // lies outside the stored range, so callers must test IsNull.
        if (!Capacities.HasDataFor(ambientTemperature) ||
            !Capacities.HasCurrentRangeIncluding(totalCurrent))
        {
            return ValueWithUnit.CreateNull(Unit.Second);
        }

        var capacityBelow = Capacities.ClosestCurrentAndCapacityBelow(totalCurrent, ambientTemperature, targetLifeTime);
        var capacityAbove = Capacities.ClosestCurrentAndCapacityAbove(totalCurrent, ambientTemperature, targetLifeTime);

        if (capacityBelow == null || capacityAbove == null)
            return ValueWithUnit.CreateNull(Unit.Second);

        // Linear interpolation between the capacities stored at the nearest currents below and
        // above the total current, for this temperature and age.
        var interpolatedCapacityReduction = Capacities.InterpolateCapacityPercentage(
            capacityBelow.Item1, capacityAbove.Item1, totalCurrent,
            capacityBelow.Item2, capacityAbove.Item2
        );

        // Capacity times remaining percentage divided by current gives a time, which is converted
        // to seconds, scaled by 0.9 and rounded down to whole seconds.
        return ((TotalCapacity * interpolatedCapacityReduction / totalCurrent)
                .AsUnit(Unit.Second) * ScalingFactor)
            .RoundDown(Unit.Second);
    }

    private bool FulfillsBufferTimeRequirement(
        BatteryRequirements requirements)
    {
        var bufferTimes = BufferTimeInSecondsFor(
            requirements.TargetLifeTime,
            requirements.Current,
            requirements.AmbientTemperature);

        // A null buffer time counts as not fulfilled.
        return !bufferTimes.IsNull && bufferTimes >= requirements.Duration;
    }
}
