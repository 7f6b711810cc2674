/*
 * Probes single cable dimensioning steps. It covers the UL current carrying capacity of outside
 * sections, the I²t factor with no curve, IEC steps given no intermediate results, and the voltage
 * drop of an inside-only feeder. The Section and Feeder helpers build IEC arguments with fixed
 * installation, material and net values, so each test varies only the section, the length and the
 * startup I²t.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Xunit;

namespace Dalrilin.Tests;

public class CableDimensioningCalculationTests
{
    /// <summary>
    /// The positional arguments end with length, rated current and section. The others fix
    /// installation method C, PVC insulation and copper conductors.
    /// </summary>
    private static CableSectionSpecificArgsIec Section(Section section, int length, double ratedCurrent = 20) =>
        new(IECInstallationMethod.C, IsolationMaterial.PVC, ConductorMaterial.Copper, 1, 40, 30, CableDataIec.StandardCurrentI2FactorIec60947, length, ratedCurrent, section);

    private static CableDimensioningArgsIec Feeder(double? startupI2t, params CableSectionSpecificArgsIec[] sections) =>
        new(sections, CableDataIec.MinimumCrossSectionCopper, 10000, 50, 400, PoleCount.Three, CableDataIec.DeltaU, 200, false, 10000, startupI2t);

    [Theory]
    [InlineData(UlTerminalTemperature.Celsius75)]
    [InlineData(UlTerminalTemperature.Celsius90)]
    public void Ul_outside_section_capacity_follows_nfpa79_like_its_sizing(UlTerminalTemperature terminal)
    {
        var args = new NormalOperationArgsUl(20, 40, 3, Siemens.Dalrilin.CableDimensioning.Common.Section.Outside,
            Standard.UL508, terminal, UlConductorType.UncoatedCopper);
        var crossSection = NormalOperationUl.Calculate(args);

        var capacity = NormalOperationUl.GetCurrentCarryingCapacity(args, crossSection);

        // For both terminal temperatures, the capacity must equal the NFPA79 lookup for the
        // computed size, even though UL508 was chosen.
        Assert.Equal(NormalOperationUl.GetCurrentCarryingCapacityNfpa79(crossSection, 3, terminal, 40), capacity);
    }

    [Fact]
    public void Missing_let_through_energy_curve_gives_no_i2t_value()
    {
        // A null curve gives nothing to interpolate, so Get throws instead of returning a factor.
        Assert.Throws<InterpolationException>(() => I2tFactorIec.Get(null, 5000.0));
    }

    [Fact]
    public void Iec_checks_without_intermediate_results_do_not_crash()
    {
        var args = Feeder(50000, Section(Siemens.Dalrilin.CableDimensioning.Common.Section.InsideAfterContactor, 2));

        // Each step is given null instead of results and must return without throwing.
        new OverloadConditionCalculationStepIec(args).CheckCrossSection(null);
        new ShortCircuitCalculationStepIec(args).CheckCrossSection(null);
        new StartupConditionCalculationStepIec(args).CheckCrossSection(null);
    }

    [Fact]
    public void Inside_only_feeder_checks_voltage_drop_on_twice_the_inner_length()
    {
        const Section inside = Siemens.Dalrilin.CableDimensioning.Common.Section.InsideAfterContactor;
        // A run with a 1 m probe fills MaxCableLength, the longest length the voltage drop allows
        // for this section.
        var probe = new VoltageDropCalculationStepIec(Feeder(null, Section(inside, 1)));
        probe.CheckCrossSection(Results(inside));
        // A length that fits once but not twice.
        var length = (int)(probe.MaxCableLength * 0.75);

        var results = Results(inside);
        new VoltageDropCalculationStepIec(Feeder(null, Section(inside, length))).CheckCrossSection(results);

        // 0.75 of the limit fits once, but doubled it is 1.5 times the limit, so the check must
        // fail.
        Assert.False(results.IsSuccess);
    }

    /// <summary>
    /// A single 2.5 mm² section result with a capacity of 24 and a 2.5 return line. A new one is
    /// built for each use because CheckCrossSection records its outcome in it.
    /// </summary>
    private static CableDimIntermediateResults Results(Section section) => new()
    {
        SectionResults = [new CableDimSectionResult { Section = section, CrossSectionToIz = new CrossSectionToIzIec(2.5, 24), CrossSectionReturnLine = 2.5 }]
    };
}
