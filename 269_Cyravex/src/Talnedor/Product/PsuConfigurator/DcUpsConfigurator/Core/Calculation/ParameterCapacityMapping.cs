/*
 * Pairs battery parameters (temperature, discharge current, age) with their capacity percentage
 * and exposes the tuple items under named properties; as a Tuple it compares equal when both items
 * are equal.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;

public class ParameterCapacityMapping : Tuple<BatteryParameters, ValueWithUnit>
{
    public ParameterCapacityMapping(BatteryParameters batteryParameters, ValueWithUnit capacityPercentage) : base(
        batteryParameters, capacityPercentage)
    {
    }

    public ValueWithUnit AmbientTemperature => Item1.AmbientTemperature;
    public ValueWithUnit DischargeCurrent => Item1.DischargeCurrent;
    public ValueWithUnit BatteryAge => Item1.BatteryAge;
    public ValueWithUnit Capacity => Item2;
}
