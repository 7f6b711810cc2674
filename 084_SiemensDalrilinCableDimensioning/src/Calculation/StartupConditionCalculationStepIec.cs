/*
 * Checks, for each configured cable section, whether its cross section withstands the short
 * circuit energy given by the startup I2t factor. It uses the same cross section short circuit
 * check as the short circuit step, but with this separate factor in place of I2t_Factor. When no
 * startup factor is set, the check passes for every section. A failing section has its
 * intermediate result marked unsuccessful, and a passing one is left as it is.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CableDimensioning.Logger;
using System.Globalization;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// Check tripping capacity at start up condition (before overload)
/// </summary>
public class StartupConditionCalculationStepIec : ICableDimensioningCalculationStep
{
    private readonly CableDimensioningArgsIec m_Args;

    /// <inheritdoc />
    public string Name => GetType().Name;

    /// <inheritdoc />
    public StartupConditionCalculationStepIec(CableDimensioningArgsIec args)
    {
        m_Args = args;
    }

    /// <inheritdoc />
    public void CheckCrossSection(CableDimIntermediateResults? intermediateResults, ICableDimensioningLogger? logger = null)
    {
        foreach (var sectionSpecificArgs in m_Args.SectionsSpecificArgs)
        {
            var section = intermediateResults?.SectionResults.GetSection(sectionSpecificArgs.Section);
            var crossSectionToIz = section?.CrossSectionToIz;
            // A true result leaves the section's success as other steps set it, so this step can
            // only clear success, never restore it.
            var performedCheck = CheckCrossSectionTrippingI2t(crossSectionToIz, sectionSpecificArgs, logger);
            if (performedCheck)
            {
                continue;
            }

            section?.SetSuccessToFalse();
        }
    }

    private bool CheckCrossSectionTrippingI2t(CrossSectionToIzIec? crossSectionToIz,
        CableSectionSpecificArgsIec sectionSpecificArgs, ICableDimensioningLogger? logger)
    {
        // startup condition check only done if the required limit is given
        if (m_Args.I2t_Factor_StartupConditionStep.HasValue)
        {
            var i2tFactor = m_Args.I2t_Factor_StartupConditionStep.Value;
            // The factor is formatted with the invariant culture so the decimal separator is a
            // point on any locale; this entry is written once per section, before the null check.
            CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, typeof(StartupConditionCalculationStepIec),
                $"Start StartupConditionCalculationStepIec: {i2tFactor.ToString(CultureInfo.InvariantCulture)}"));

            // When a factor is set, a missing cross section result counts as a failure, but
            // success can only be cleared if the section result itself exists.
            if (crossSectionToIz == null)
            {
                return false;
            }

            var args = new CheckCrossSectionShortCircuitCurrentArgsIec
            {
                CrossSectionToCheck = crossSectionToIz.CrossSection,
                I2t_Factor = i2tFactor,
                K_Factor = KFactorIec.Get(sectionSpecificArgs.ConductorMaterial, sectionSpecificArgs.IsolationMaterial, logger)
            };
            var result = CheckCrossSectionShortCircuitCurrentIec.Check(args, logger);

            return result.Result;
        }

        CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, typeof(StartupConditionCalculationStepIec),
            "Skipped StartupCondition Check because feeder has an OverloadClass <= 10"));
        return true;
    }
}
