/*
 * Argument checks for property values that throw ArgumentException on failure. Every check except
 * NotNull treats a null argument as passing, so callers decide separately whether null is allowed.
 * Units are compared by DefaultUnit, so two distinct units that share a DefaultUnit count as the
 * same.
 */
namespace Cyravex.Plugin.DeviceCreation.Helpers;

internal static class PropertyInfoValidator {
    /// <summary>
    /// Compares every entry's DefaultUnit with the first entry's, and passes on a null or empty
    /// list. Null entries are not screened here; NoNullEntry does that.
    /// </summary>
    public static void ConsistentUnits(IList<ValueWithUnit>? values) {
        if(values is null || values.Count is 0) {
            return;
        }

        var referenceUnit = values[0].Unit.DefaultUnit;
        foreach(var valueWithUnit in values) {
            var unit = valueWithUnit.Unit.DefaultUnit;
            if(referenceUnit != unit) {
                throw new ArgumentException($"Unit mismatch: {referenceUnit}, {unit}");
            }
        }
    }

    /// <summary>
    /// Relies on the list's Contains, so a match depends on how ValueWithUnit defines equality.
    /// </summary>
    public static void ContainsValue(IList<ValueWithUnit>? values, ValueWithUnit value) {
        if(value is null || values is null) {
            return;
        }

        if(!values.Contains(value)) {
            throw new ArgumentException("Given value not in available values list");
        }
    }

    /// <summary>
    /// Both bounds are inclusive, and either one may be null to leave that side open. For example,
    /// with min 1 and max 5, both 1 and 5 pass, while 6 throws.
    /// </summary>
    public static void InRange(ValueWithUnit? value, ValueWithUnit? min, ValueWithUnit? max) {
        if(value is null) {
            return;
        }
        
        if(min is not null && value < min) {
            throw new ArgumentException("Value must be greater or equal Min");
        }

        if(max is not null && value > max) {
            throw new ArgumentException("Value must be less or equal Max");
        }
    }

    /// <summary>
    /// Equal bounds pass. Only min greater than max throws.
    /// </summary>
    public static void MinLessThanMax(ValueWithUnit? min, ValueWithUnit? max) {
        if(min is null || max is null) {
            return;
        }

        if(min > max) {
            throw new ArgumentException($"Max must be greater or equal Min");
        }
    }
    
    public static void NoNullEntry(IList<ValueWithUnit>? values) {
        if(values is null) {
            return;
        }

        if(values.Any(v => v is null)) {
            throw new ArgumentException($"NULL element inside list not allowed");
        }
    }

    public static void NotNull(ValueWithUnit? value) {
        if(value is null) {
            throw new ArgumentException("Given ValueWithUnit is null");
        }
    }
    
    /// <summary>
    /// Checks all three pairs, so the message names whichever pair differs first.
    /// </summary>
    public static void SameUnit(ValueWithUnit value1, ValueWithUnit value2, ValueWithUnit value3) {
        SameUnit(value1, value2);
        SameUnit(value1, value3);
        SameUnit(value2, value3);
    }

    public static void SameUnit(ValueWithUnit? valueWithUnit1, ValueWithUnit? valueWithUnit2) {
        if(valueWithUnit1 is null || valueWithUnit2 is null) {
            return;
        }
        
        SameUnit(valueWithUnit1.Unit, valueWithUnit2.Unit);
    }

    /// <summary>
    /// The exception message uses each DefaultUnit's Symbol.
    /// </summary>
    public static void SameUnit(Unit? unit1, Unit? unit2) {
        if(unit1 is null || unit2 is null || unit1.DefaultUnit == unit2.DefaultUnit) {
            return;
        }
        
        var defaultUnit1 = unit1.DefaultUnit.Symbol;
        var defaultUnit2 = unit2.DefaultUnit.Symbol;
        
        throw new ArgumentException($"Unit mismatch: {defaultUnit1}, {defaultUnit2}");
    }
}
