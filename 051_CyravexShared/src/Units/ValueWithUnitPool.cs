/*
 * Hands out shared ValueWithUnit instances so equal values reuse one object. True, false and the
 * null bool and string values are fixed singletons, while null numbers, numbers and strings sit in
 * concurrent dictionaries keyed by unit or by unit and value, and a factory builds an instance
 * only for a missing key.
 */
using System.Collections.Concurrent;

namespace Cyravex.Shared.Units;

/// <summary>
/// Way of retrieving cached ValueWithUnit instances.
/// </summary>
internal class ValueWithUnitPool
{
    public static readonly ValueWithUnit TrueValue = new BoolValueWithUnit(true);
    public static readonly ValueWithUnit FalseValue = new BoolValueWithUnit(false);
    public static readonly ValueWithUnit NullBoolValue = new NullBoolValueWithUnit();
    public static readonly ValueWithUnit NullStringValue = new NullStringValueWithUnit();

    private static readonly ConcurrentDictionary<NumberUnit, ValueWithUnit> NullValues = new ConcurrentDictionary<NumberUnit, ValueWithUnit>();
    private static readonly ConcurrentDictionary<(NumberUnit Unit, double Value), NumberValueWithUnit> NumberValues = new ConcurrentDictionary<(NumberUnit Unit, double Value), NumberValueWithUnit>();
    private static readonly ConcurrentDictionary<(Unit Unit, string Value), StringValueWithUnit> StringValues = new ConcurrentDictionary<(Unit Unit, string Value), StringValueWithUnit>();
    
    public static ValueWithUnit GetNullNumber(NumberUnit numberUnit)
    {
        return NullValues.GetOrAdd(numberUnit, (NumberUnit key) => new NullNumberValueWithUnit(key));
    }

    public static NumberValueWithUnit GetNumberValue(double value, NumberUnit unit)
    {
        // Keyed by the (unit, value) pair, so 5 in one unit and 5 in another are separate cached
        // objects.
        return NumberValues.GetOrAdd((unit, value), (key) => new NumberValueWithUnit(key.Value, key.Unit));
    }

    public static StringValueWithUnit GetStringValue(string value, Unit unit)
    {
        // The text is interned so equal strings share one object.
        return StringValues.GetOrAdd((unit, value), (key) => new StringValueWithUnit(InternOrNull(key.Value), key.Unit));
    }

    private static string InternOrNull(string value)
    {
        // string.Intern throws on null, so a null value is passed through unchanged.
        if (value is null)
        {
            return null;
        }

        return string.Intern(value);
    }
}
