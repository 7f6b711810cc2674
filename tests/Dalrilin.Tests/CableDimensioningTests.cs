/*
 * Runs complete cable dimensioning through the controller and checks UL sizing. It covers an IEC
 * feeder with inside and outside sections, UL sizing under two standards, XLPE against PVC
 * insulation, and an unsupported ambient temperature. The Settings stub leaves both reductions
 * off, and Feeder fixes the net values and a minimum prospective short-circuit current of 5000, so
 * results depend only on the sections.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Xunit;

namespace Dalrilin.Tests;

public class CableDimensioningTests
{
    private sealed class Settings : ICableDimensioningSettings
    {
        public bool CalculationAllowStarDeltaReduction { get; set; }
        public bool CalculationAllowOutsideReduction { get; set; }
    }

    private static CableSectionSpecificArgsIec Section(Section section, int length, IsolationMaterial isolation = IsolationMaterial.PVC,
                                                       double ratedCurrent = 20, double ambient = 40) =>
        new(IECInstallationMethod.C, isolation, ConductorMaterial.Copper, 1, ambient, 30, CableDataIec.StandardCurrentI2FactorIec60947, length, ratedCurrent, section);

    /// <summary>
    /// Besides the constructor arguments, the initializer sets the minimum prospective
    /// short-circuit current. This is the one value that differs from the Feeder helper in the
    /// calculation tests.
    /// </summary>
    private static CableDimensioningArgsIec Feeder(params CableSectionSpecificArgsIec[] sections) =>
        new(sections, CableDataIec.MinimumCrossSectionCopper, 10000, 50, 400, PoleCount.Three, CableDataIec.DeltaU, 200, false, 10000, null)
        {
            MinProspectiveShortCircuitCurrent = 5000
        };

    [Fact]
    public void Iec_feeder_gets_the_smallest_cross_sections_that_pass_every_step()
    {
        var controller = new CableDimensioningController(new Settings());

        var result = controller.Calculate(Feeder(Section(Siemens.Dalrilin.CableDimensioning.Common.Section.InsideAfterContactor, 2),
                                                 Section(Siemens.Dalrilin.CableDimensioning.Common.Section.Outside, 50)));

        // 2 m inside and 50 m outside at 20 both come out at 2.5 mm². The short-circuit result
        // must be valid, with its maximum above its minimum.
        Assert.True(result.Success);
        Assert.Equal(2.5, result.CrossSectionInside);
        Assert.Equal(2.5, result.CrossSectionOutside);
        Assert.True(result.IkResult.Valid);
        Assert.True(result.IkResult.IkMax > result.IkResult.IkMin);
    }

    [Fact]
    public void Ul_feeder_section_follows_the_chosen_standard()
    {
        // A ToPower section sized under NFPA79 serves as the reference size.
        var nfpa = NormalOperationUl.Calculate(new NormalOperationArgsUl(20, 40, 3, Siemens.Dalrilin.CableDimensioning.Common.Section.ToPower,
            Standard.NFPA79, UlTerminalTemperature.Celsius75, UlConductorType.UncoatedCopper));
        var outside = NormalOperationUl.Calculate(new NormalOperationArgsUl(20, 40, 3, Siemens.Dalrilin.CableDimensioning.Common.Section.Outside,
            Standard.UL508, UlTerminalTemperature.Celsius75, UlConductorType.UncoatedCopper));

        Assert.NotEqual(UlCrossSection.None, nfpa);
        // Outside sections are always sized to NFPA 79, whatever standard is chosen.
        Assert.Equal(nfpa, outside);
    }

    [Fact]
    public void Xlpe_insulated_cable_is_dimensioned_with_the_epr_xlpe_tables()
    {
        var controller = new CableDimensioningController(new Settings());
        const Section inside = Siemens.Dalrilin.CableDimensioning.Common.Section.InsideAfterContactor;

        var pvc = controller.Calculate(Feeder(Section(inside, 2, IsolationMaterial.PVC, 60)));
        var xlpe = controller.Calculate(Feeder(Section(inside, 2, IsolationMaterial.XLPE, 60)));

        Assert.True(xlpe.Success);
        // At a rated current of 60, the XLPE tables give a smaller inside cross-section than PVC.
        Assert.True(xlpe.CrossSectionInside < pvc.CrossSectionInside);
    }

    [Fact]
    public void Unsupported_ambient_temperature_fails_with_the_exception_the_product_catches()
    {
        var controller = new CableDimensioningController(new Settings());

        // An ambient of 95 lies outside the tables. Any subtype of CableDimensioningException
        // satisfies the check.
        Assert.ThrowsAny<CableDimensioningException>(() =>
            controller.Calculate(Feeder(Section(Siemens.Dalrilin.CableDimensioning.Common.Section.InsideAfterContactor, 2, ambient: 95))));
    }
}
