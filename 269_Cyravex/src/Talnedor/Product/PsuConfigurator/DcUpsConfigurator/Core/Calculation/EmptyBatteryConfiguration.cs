/*
 * Null-object configuration that matches no requirement and no main module, with empty Mlfb, zero
 * count and priority, and null capacity and buffer-time values.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;

internal class EmptyBatteryConfiguration : IBatteryConfiguration
{
    public string Mlfb => string.Empty;
    public int Count => 0;
    public ValueWithUnit TotalCapacity => ValueWithUnit.CreateNull(Unit.AmpereHour);
    public int Priority => 0;
    public BatteryParametersToCapacityMap Capacities { get; }

    public bool IsForMainModule(string mainModuleMlfb) => false;
    public bool Fulfills(BatteryRequirements requirements) => false;

    public ValueWithUnit BufferTimeInSecondsFor(
        ValueWithUnit targetLifeTime, ValueWithUnit current, ValueWithUnit ambientTemperature) =>
        ValueWithUnit.CreateNull(Unit.Second);
}
