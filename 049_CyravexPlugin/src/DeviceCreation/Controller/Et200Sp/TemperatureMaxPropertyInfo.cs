/*
 * A list property with Id "TemperatureMax". It passes the value and optional available values
 * straight to ListPropertyInfo.
 */
namespace Cyravex.Plugin.DeviceCreation.Controller.Et200Sp;

internal class TemperatureMaxPropertyInfo : ListPropertyInfo{
    internal TemperatureMaxPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }
    
    internal override string Id => "TemperatureMax";
}
