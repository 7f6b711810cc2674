/*
 * A list property with Id "TemperatureMin". It passes the value and optional available values
 * straight to ListPropertyInfo.
 */
namespace Cyravex.Plugin.DeviceCreation.Controller.Et200Sp;

internal class TemperatureMinPropertyInfo : ListPropertyInfo{
    internal TemperatureMinPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }
    
    internal override string Id => "TemperatureMin";
}
