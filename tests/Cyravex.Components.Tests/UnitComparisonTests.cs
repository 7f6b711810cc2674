/*
 * Checks how ValueWithUnit compares values of different quantities and that a value deserialized
 * from JSON still converts to its own unit.
 */
using Cyravex.Shared.Units;
using Newtonsoft.Json;
using Xunit;

namespace Cyravex.Components.Tests;

public class UnitComparisonTests
{
    [Fact]
    public void Values_of_different_quantities_are_not_equal()
    {
        var metres = ValueWithUnit.Create(5, Unit.Meter);
        var seconds = ValueWithUnit.Create(5, Unit.Second);

        // The == operator throws UnitException for different quantities, while Equals returns
        // false, so Equals is the choice when the quantities may differ.
        Assert.Throws<UnitException>(() => metres == seconds);
        Assert.False(metres.Equals(seconds));
        // The == operator converts before comparing: 5000 mm equals 5 m.
        Assert.True(ValueWithUnit.Create(5000, Unit.MilliMeter) == metres);
    }

    [Fact]
    public void A_value_read_back_from_json_converts_to_its_own_unit()
    {
        // TypeNameHandling.All writes the type name into the JSON, so the untyped
        // DeserializeObject call returns a ValueWithUnit.
        var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
        var json = JsonConvert.SerializeObject(ValueWithUnit.Create(5, Unit.Ampere), settings);
        var read = (ValueWithUnit)JsonConvert.DeserializeObject(json, settings)!;

        Assert.Equal(5, read.AsUnit(read.Unit).AsDouble());
    }
}
