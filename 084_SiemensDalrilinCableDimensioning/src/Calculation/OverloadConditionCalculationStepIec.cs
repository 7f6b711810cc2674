using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// Checks, based on the supplied arguments, whether the given cross section
/// fulfils the overload condition by comparing the current I₂ with the current Iz of the cross section.
/// </summary>
public class OverloadConditionCalculationStepIec : ICableDimensioningCalculationStep
{
    private readonly CableDimensioningArgsIec m_Args;

    /// <inheritdoc />
    public string Name => GetType().Name;

    /// <inheritdoc />
    public OverloadConditionCalculationStepIec(CableDimensioningArgsIec args)
    {
        m_Args = args;
    }

    /// <inheritdoc />
    public void CheckCrossSection(CableDimIntermediateResults? intermediateResults, ICableDimensioningLogger? logger = null)
    {
        foreach (var sectionSpecificArgs in m_Args.SectionsSpecificArgs)
        {
            var section = intermediateResults?.SectionResults.GetSection(sectionSpecificArgs.Section);
            // A null intermediate result or missing section result passes null here, which makes
            // the check fail below.
            var performedCheck = CheckCrossSectionInternal(section?.CrossSectionToIz, sectionSpecificArgs, logger);
            if (performedCheck)
            {
                continue;
            }

            // Failure only clears success on a section result; a check that passes never sets it
            // back to true.
            section?.SetSuccessToFalse();
        }
    }

    private static bool CheckCrossSectionInternal(CrossSectionToIzIec? crossSectionToIz,
        CableSectionSpecificArgsIec sectionSpecificArgs, ICableDimensioningLogger? logger)
    {
        // I₂ comes from the rated current, the I₂ factor and the overload condition temperature.
        var i2Value = OverloadConditionI2Iec.Get(sectionSpecificArgs.RatedCurrent, sectionSpecificArgs.CurrentI2FactorIec60947,
            sectionSpecificArgs.OverloadConditionTemperature, logger);
        // A non-positive I₂ is treated as a failed check rather than skipped.
        if (i2Value > 0 && crossSectionToIz != null)
        {
            var calculationArgs = new OverloadConditionArgsIec
            {
                I2 = i2Value,
                Iz = crossSectionToIz.Iz,
            };
            var result = OverloadConditionIec.Calculate(calculationArgs, logger);
            return result;
        }

        return false;
    }
}
