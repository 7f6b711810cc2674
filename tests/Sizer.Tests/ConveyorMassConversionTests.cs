/*
 * Converts one unit of conveyor mass per length; each expected factor comes from the mass step and
 * the length step together. For example, 1 t/m is 1000 kg per 100 cm, which gives 10 kg/cm.
 */
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Sizer.Tests;

public class ConveyorMassConversionTests
{
    [Theory]
    [InlineData(UnitId.ConveyorMass_t_per_m, UnitId.ConveyorMass_kg_per_cm, 10.0)]
    [InlineData(UnitId.ConveyorMass_kg_per_m, UnitId.ConveyorMass_kg_per_cm, 0.01)]
    [InlineData(UnitId.ConveyorMass_kg_per_cm, UnitId.ConveyorMass_g_per_m, 1e05)]
    [InlineData(UnitId.ConveyorMass_g_per_cm, UnitId.ConveyorMass_kg_per_m, 0.1)]
    public void One_unit_of_conveyor_mass_converts_by_the_length_step(UnitId from, UnitId to, double expected)
    {
        var converter = UnitConverterFactory.MakeUnitConverter();

        Assert.Equal(expected, converter.Convert(1, from, to), 9);
    }
}
