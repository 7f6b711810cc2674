/*
 * Checks the unit globalization the factory builds: unit texts are the symbols, power defaults to
 * kW, and ConvertValueToOptimalUnit moves a value into the unit that reads best.
 */
using Desktop.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Shared.DomainModel.Tests;

public class UnitGlobalizationTests
{
    [Fact]
    public void Unit_texts_are_the_symbols_and_values_go_to_the_unit_that_reads_best()
    {
        var unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

        Assert.Equal("mm", unitGlobalization.GetUnitText(UnitId.Length_mm));
        Assert.Equal("m/s²", unitGlobalization.GetUnitText(UnitId.Acceleration_m_per_SqrSecond));
        Assert.Equal("kW", unitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Power));

        // 0.5 is taken in kW, the default unit above, and comes back as 500 in W.
        var (value, unit) = unitGlobalization.ConvertValueToOptimalUnit(0.5, UnitGroupId.Power);
        Assert.Equal(UnitId.Power_W, unit);
        Assert.Equal(500, value, 6);
    }
}
