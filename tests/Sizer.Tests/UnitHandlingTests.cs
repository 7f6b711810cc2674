/*
 * Tests the unit converter and the unit group table that their factories build. It covers
 * conversions within a group, lookup of a unit by group and position, and the tech and UI
 * defaults. It also covers the alias names that callers use, and a round trip between every pair
 * of units in every group.
 */
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Sizer.Tests;

public class UnitHandlingTests
{
    [Fact]
    public void ConvertsAValueBetweenUnitsOfOneGroup()
    {
        var converter = UnitConverterFactory.MakeUnitConverter();

        Assert.Equal(2500.0, converter.Convert(2.5, UnitId.Power_kW, UnitId.Power_W), 9);
        Assert.Equal(0.0123, converter.Convert(12.3, UnitId.Length_mm, UnitId.Length_m), 12);
        // 50 rotations per second times 60 seconds gives 3000 rotations per minute.
        Assert.Equal(3000.0, converter.Convert(50, UnitId.AngularVelocity_Rotations_per_s, UnitId.AngularVelocity_Rotations_per_min), 9);
    }

    [Fact]
    public void LooksUpAUnitIdByGroupAndPosition()
    {
        var info = UnitGroupInfoFactory.MakeUnitGroupInfo();

        // The position stored for a unit choice resolves to the unit of that group; callers also name it by its symbol.
        var unit = info.GetUnitIdByIndex(UnitGroupId.Length, 3);
        Assert.Equal(UnitId.Length_mm, unit);
        // Parsing the symbol mm gives the same enum value as Length_mm, so both names stand for
        // one unit.
        Assert.Equal(unit, Enum.Parse<UnitId>("mm"));
        // A group can have two different defaults: shaft height uses metres for calculation but
        // millimetres for display.
        Assert.Equal(UnitId.Length_m, info.GetDefaultUnit4Tech(UnitGroupId.ShaftHeight));
        Assert.Equal(UnitId.Length_mm, info.GetDefaultUnit4Ui(UnitGroupId.ShaftHeight));
        // A position that holds no unit in the group gives NotRelevant rather than throwing.
        Assert.Equal(UnitId.NotRelevant, info.GetUnitIdByIndex(UnitGroupId.Mass, 4));
    }

    [Fact]
    public void EveryUnitOfAGroupConvertsToEveryOtherAndBack()
    {
        var converter = UnitConverterFactory.MakeUnitConverter();
        var info = UnitGroupInfoFactory.MakeUnitGroupInfo();

        foreach (UnitGroupId group in Enum.GetValues<UnitGroupId>())
        {
            var units = info.GetAllUnits(group).ToList();
            // Every group except NotRelevant must list its tech default among its own units.
            Assert.True(group == UnitGroupId.NotRelevant || units.Contains(info.GetDefaultUnit4Tech(group)), $"{group} tech default");
            foreach (var from in units)
            {
                foreach (var to in units)
                {
                    // The value 7 is sent to each unit and back. Any pair whose factors are not
                    // inverses within 1e-9 fails, and the message names that pair.
                    double there = converter.Convert(7.0, from, to);
                    double back = converter.Convert(there, to, from);
                    Assert.True(Math.Abs(back - 7.0) < 1e-9, $"{from} -> {to} -> {from} gives {back}");
                }
            }
        }
    }

    [Fact]
    public void CallersSpellingsAndAddedUnitsConvertInTheirGroup()
    {
        var converter = UnitConverterFactory.MakeUnitConverter();
        var info = UnitGroupInfoFactory.MakeUnitGroupInfo();

        Assert.Equal(50.8, converter.Convert(2, UnitId.Inch, UnitId.Millimeter), 9);
        // 1.5 kh gives 1500 Hour42, so one kh equals 1000 of that unit.
        Assert.Equal(1500.0, converter.Convert(1.5, UnitId.kh, UnitId.Hour42), 9);
        // One horsepower is checked against 745.7 watts, to one decimal place only.
        Assert.Equal(745.7, converter.Convert(1, UnitId.Horsepower, UnitId.Watt), 1);
        Assert.Equal(UnitId.Torque_Nm, info.GetDefaultUnit4Ui(UnitGroupId.UNIT_GROUP_TORQUE));
        Assert.Contains(UnitId.Torque_lbf_ft, info.GetAllUnits(UnitGroupId.TorqueRound0));
    }

    [Fact]
    public void ConvertingToAUnitOfAnotherQuantityThrows()
    {
        var converter = UnitConverterFactory.MakeUnitConverter();

        // Mass and length belong to different quantities, so converting between them raises
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => converter.Convert(1, UnitId.Mass_kg, UnitId.Length_m));
    }
}
