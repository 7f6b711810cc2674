// BatteryParameters: the key of one battery capacity entry (ambient temperature, discharge current, battery age).
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;

/// <summary>
/// Equal when all three values are equal, so it can key the capacity map.
/// </summary>
public record BatteryParameters(ValueWithUnit AmbientTemperature, ValueWithUnit DischargeCurrent, ValueWithUnit BatteryAge);
