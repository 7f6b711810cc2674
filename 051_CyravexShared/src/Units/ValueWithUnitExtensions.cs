/*
 * Turns numbers and strings into ValueWithUnit instances and folds sequences of them. The string
 * overload without a unit splits text into a numeric prefix and a unit suffix, then hands off to
 * the explicit-unit overload or falls back to a plain String value. Null values per unit are
 * cached in a concurrent dictionary, while Max and Sum give a null Number value for an empty
 * sequence.
 */
using System.Collections.Concurrent;
using System.Globalization;

namespace Cyravex.Shared.Units;

public static class ValueWithUnitExtensions
{
    public static ValueWithUnit As(this double source, Unit unit)
    {
        return ValueWithUnit.Create(source, unit);
    }
    public static ValueWithUnit As(this int source, Unit unit)
    {
        return ValueWithUnit.Create(source, unit);
    }

    public static ValueWithUnit As(this string source, Unit unit, CultureInfo cultureInfo = null)
    {
        return ValueWithUnit.Create(source, unit, cultureInfo);
    }
    public static ValueWithUnit As(this string source, CultureInfo cultureInfo = null)
    {
        // Spaces are removed first, so "10 kW" and "10kW" both split into value "10" and symbol
        // "kW".
        var s = source.Replace(" ", string.Empty);
        var lastCorrectPoint = -1;
        // Scans from the end for the last digit; everything up to it becomes the value and the
        // rest becomes the unit symbol.
        for (var i = s.Length - 1; i >= 0; i--)
        {
            if (char.IsDigit(s[i]))
            {
                lastCorrectPoint = i;
                break;
            }
        }
        // A split is kept only if the text starts with a digit, or with '=' and a digit; for
        // "kW10" the index is reset, so the whole text becomes the unit symbol.
        if (!((s.Length > 0 && char.IsDigit(s[0])) || (s.Length > 1 && s[0] == '=' && char.IsDigit(s[1]))))
        {
            lastCorrectPoint = -1;
        }

        try
        {
            // With the index at -1, the value is empty and the symbol is the whole text.
            var value = s.Substring(0, lastCorrectPoint + 1);
            var unitSymbol = s.Substring(lastCorrectPoint + 1);
            if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(unitSymbol))
            {
                return As(string.Empty, Unit.String, cultureInfo);
            }
            if (!string.IsNullOrEmpty(value) && string.IsNullOrEmpty(unitSymbol))
            {
                return As(value, Unit.Number, cultureInfo);
            }
            // Text with no value is tried as a bool, and otherwise kept as the original source,
            // spaces included, with unit String.
            if (string.IsNullOrEmpty(value))
            {
                if (ValueWithUnit.TryParseToBool(unitSymbol, out var boolResult))
                {
                    return ValueWithUnit.Create(boolResult);
                }
                return As(source, Unit.String, cultureInfo);
            }
            var unit = Unit.ParseSymbol(unitSymbol);
            return As(value, unit, cultureInfo);
        }
        catch (Exception)
        {
            // Any exception from parsing the symbol or the value falls back to the untouched
            // source as a String value.
            return As(source, Unit.String, cultureInfo);
        }
    }

    /// <summary>
    /// Returns a static ValueWithUnit object with a null value (<see cref="ValueWithUnit.IsNull"/> returns true) with the given unit.
    /// </summary>
    public static ValueWithUnit Null(this Unit unit)
    {
        // The argument is built on every call before GetOrAdd runs, but only the first instance
        // stored for a unit is ever returned.
        return NullValues.GetOrAdd(unit, ValueWithUnit.CreateNull(unit));
    }

    public static IEnumerable<ValueWithUnit> ToValueWithUnits(this IEnumerable<string> enumerable, Unit targetUnit)
    {
        return enumerable.Select(value => ValueWithUnit.Create(value, targetUnit));
    }
    
    public static IEnumerable<ValueWithUnit> ToValueWithUnits(this IEnumerable<int> enumerable, Unit targetUnit)
    {
        return enumerable.Select(value => ValueWithUnit.Create(value, targetUnit));
    }

    public static ValueWithUnit Max(this IEnumerable<ValueWithUnit> enumerable)
    {
        // An empty sequence yields this null Number value; otherwise a null result is replaced by
        // the next element, and later elements win only when the < operator ranks them higher.
        var result = ValueWithUnit.CreateNull(Unit.Number);
        foreach (var valueWithUnit in enumerable)
        {
            if (result.IsNull)
            {
                result = valueWithUnit;
            }
            else if (result < valueWithUnit)
            {
                result = valueWithUnit;
            }
        }
        return result;
    }

    public static ValueWithUnit Sum(this IEnumerable<ValueWithUnit> enumerable)
    {
        // The first element seeds the total and the rest are added with the + operator, so unit
        // handling follows that operator.
        ValueWithUnit sum = null;
        foreach (var valueWithUnit in enumerable)
        {
            if (sum is null)
            {
                sum = valueWithUnit;
            }
            else
            {
                sum += valueWithUnit;
            }
        }

        return sum ?? ValueWithUnit.CreateNull(Unit.Number);
    }

    public static bool IsNull(this IEnumerable<ValueWithUnit> enumerable)
    {
        // All returns true for an empty sequence, so an empty sequence counts as null.
        return enumerable.All(valueWithUnit => valueWithUnit.IsNull);
    }

    private static readonly ConcurrentDictionary<Unit, ValueWithUnit> NullValues = new ConcurrentDictionary<Unit, ValueWithUnit>();
}
