/*
 * Builds one range value from a min and a max. It first requires both to be non-null, in the same
 * unit and ordered. It then converts both to asUnit, which defaults to min's unit, and joins their
 * texts with a semicolon.
 */
namespace Cyravex.Plugin.DeviceCreation.Helpers;

internal static class PropertyInfoValueCreator {
    public static ValueWithUnit CreateRangeValue(ValueWithUnit min, ValueWithUnit max, Unit? asUnit = null) {
        PropertyInfoValidator.NotNull(min);
        PropertyInfoValidator.NotNull(max);
        PropertyInfoValidator.SameUnit(min, max);
        PropertyInfoValidator.MinLessThanMax(min, max);

        asUnit ??= min.Unit;
        
        return ValueWithUnit.Create($"{min.AsUnit(asUnit).AsString()};{max.AsUnit(asUnit)}");
    }
}
