using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// Checks, based on the supplied arguments, whether the given cross section
/// is able to withstand the current during a short circuit event.
/// In case of short circuit below relation needs to be fulfilled: I₂² * t ≤ k²S²
/// t is the maximum duration (in seconds) for which the cable remains exposed to the short circuit condition.
/// k is the factor for the permissible overload temperature. it depends on the insulation type. 
/// S is the cross-sectional area of the conductor
/// </summary>
public class ShortCircuitCalculationStepIec : ICableDimensioningCalculationStep
{
    private readonly CableDimensioningArgsIec m_Args;

    /// <inheritdoc />
    public string Name => GetType().Name;

    /// <inheritdoc />
    public ShortCircuitCalculationStepIec(CableDimensioningArgsIec args)
    {
        m_Args = args;
    }

    /// <inheritdoc />
    public void CheckCrossSection(CableDimIntermediateResults? intermediateResults, ICableDimensioningLogger? logger = null)
    {
        foreach (var sectionSpecificArgs in m_Args.SectionsSpecificArgs)
        {
            // Each configured section is checked on its own; one failing section marks only its
            // own result unsuccessful.
            var section = intermediateResults?.SectionResults.GetSection(sectionSpecificArgs.Section);
            var crossSectionToIz = section?.CrossSectionToIz;
            var performedCheck = CheckCrossSectionInternal(crossSectionToIz, sectionSpecificArgs, logger);
            if (performedCheck)
            {
                continue;
            }

            section?.SetSuccessToFalse();
        }
    }

    private bool CheckCrossSectionInternal(CrossSectionToIzIec? crossSectionToIz,
        CableSectionSpecificArgsIec sectionSpecificArgs, ICableDimensioningLogger? logger)
    {
        if (crossSectionToIz is null)
        {
            return false;
        }

        // The short-circuit current limiter factor is shared by all sections, while k depends on
        // each section's conductor and insulation material.
        var args = new CheckCrossSectionShortCircuitCurrentArgsIec
        {
            CrossSectionToCheck = crossSectionToIz.CrossSection,
            I2t_Factor = m_Args.I2t_Factor,
            K_Factor = KFactorIec.Get(sectionSpecificArgs.ConductorMaterial, sectionSpecificArgs.IsolationMaterial, logger)
        };
        var result = CheckCrossSectionShortCircuitCurrentIec.Check(args, logger);

        // Only the pass/fail flag is used; other values of the check result are dropped.
        return result.Result;
    }
}
