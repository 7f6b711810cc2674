/*
 * Checks ValueWithUnit arithmetic and comparison across units of one quantity, and parsing text
 * with a unit symbol in a given culture.
 */
using System.Globalization;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Components.Tests;

public class ValueWithUnitTests
{
    [Fact]
    public void Values_of_one_quantity_convert_add_and_compare_across_units()
    {
        // The milliamperes are converted before adding: 1500 mA + 1 A = 2.5 A.
        var sum = ValueWithUnit.Create(1500, Unit.MilliAmpere) + ValueWithUnit.Create(1, Unit.Ampere);

        Assert.Equal(2.5, sum.AsUnit(Unit.Ampere).AsDouble(), 9);
        Assert.True(ValueWithUnit.Create(1, Unit.KiloWatt) > ValueWithUnit.Create(900, Unit.Watt));
        // Dividing power by voltage yields a current: 100 W / 50 V = 2 A.
        Assert.Equal(ValueWithUnit.Create(2, Unit.Ampere), ValueWithUnit.Create(100, Unit.Watt) / ValueWithUnit.Create(50, Unit.Volt));
        // Adding amperes to volts throws instead of producing a number.
        Assert.Throws<UnitException>(() => ValueWithUnit.Create(1, Unit.Ampere) + ValueWithUnit.Create(1, Unit.Volt));
    }

    [Fact]
    public void Text_with_a_symbol_is_read_in_that_unit_and_names_parse_back()
    {
        // InvariantCulture is read-only, so it is cloned before its decimal separator is changed
        // to a comma.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        // The comma culture parses "12,5" as 12.5, and the symbol kW selects the unit, giving
        // 12500 W.
        var value = "12,5 kW".As(comma);

        Assert.Same(Unit.KiloWatt, value.Unit);
        Assert.Equal(12500, value.AsUnit(Unit.Watt).AsDouble(), 9);
        Assert.Same(Unit.KiloWatt, Unit.ParseName(value.Unit.Name));
        Assert.True(ValueWithUnit.CreateNull(Unit.Volt).IsNull);
    }
}
