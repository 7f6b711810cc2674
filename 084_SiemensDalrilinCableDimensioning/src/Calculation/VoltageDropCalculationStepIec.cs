using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// Checks the allowable arguments (i.e. length) of the cable
/// </summary>
public class VoltageDropCalculationStepIec : ICableDimensioningCalculationStep
{
    private readonly CableDimensioningArgsIec m_Args;
    public double MaxCableLength { get; private set; }

    /// <inheritdoc />
    public string Name => GetType().Name;

    public VoltageDropCalculationStepIec(CableDimensioningArgsIec args)
    {
        m_Args = args;
    }

    /// <inheritdoc />
    public void CheckCrossSection(CableDimIntermediateResults? intermediateResults, ICableDimensioningLogger? logger = null)
    {
        //Use argument for section Outside, or if not set use section InsideAfterContactor as combination of both sections
        //In the case the cross-section for a load end cable consisting of two sections (inside and outside) should be dimensioned
        //a voltage drop (emergency shut down) must also be tested for the section inside the starter or drive.
        //This means that the length of the inner section must be doubled.
        var section = m_Args.SectionsSpecificArgs.GetSection(Section.Outside);
        // The copy keeps the doubling from changing the shared argument; without an outside
        // section the inner length is doubled, e.g. 3 m is checked as 6 m.
        if (section == null)
        {
            section = new CableSectionSpecificArgsIec(m_Args.SectionsSpecificArgs.GetSection(Section.InsideAfterContactor));
            // The total length checked below counts the inner section twice to match this
            // doubling.
            section.CableLength *= 2;
        }

        var crossSectionResult = intermediateResults?.SectionResults.GetSection(section.Section);
        var crossSectionToIz = crossSectionResult?.CrossSectionToIz;
        var performedCheck = CheckCrossSectionInternal(crossSectionToIz, section, logger);
        // Only this one chosen section result can be marked failed by this step.
        if (performedCheck == false)
        {
            crossSectionResult?.SetSuccessToFalse();
        }
    }

    private bool CheckCrossSectionInternal(CrossSectionToIzIec? crossSectionToIz, CableSectionSpecificArgsIec sectionSpecificArgs, ICableDimensioningLogger? logger)
    {
        var result = new VoltageDropResultIec()
        {
            Valid = false
        };

        // Without a cross-section result the check fails and MaxCableLength keeps its last value.
        if (crossSectionToIz != null)
        {
            // Reset first so a throwing calculation leaves zero rather than a previous section's
            // value.
            MaxCableLength = 0d;
            // Total length is the sum over all configured sections, e.g. 5 m inside plus 40 m
            // outside gives 45 m.
            var cableLength = m_Args.SectionsSpecificArgs.Sum(section => section.CableLength);
            if (m_Args.SectionsSpecificArgs.GetSection(Section.Outside) == null)
            {
                cableLength += m_Args.SectionsSpecificArgs.GetSection(Section.InsideAfterContactor)!.CableLength;
            }
            var args = new VoltageDropArgsIec()
            {
                CableLength = cableLength,
                CrossSection = crossSectionToIz.CrossSection,
                DeltaU = m_Args.DeltaU,
                Vn = m_Args.FeederRatedVoltage,
                In = sectionSpecificArgs.RatedCurrent,
                PoleCountOfLoad = m_Args.PoleCountOfLoad,
                ConductorMaterial = sectionSpecificArgs.ConductorMaterial,
                IsolationMaterial = sectionSpecificArgs.IsolationMaterial,
                InstallationMethod = sectionSpecificArgs.InstallationMethod
            };
            result = VoltageDropIec.Calculate(args, logger);
            MaxCableLength = result.MaxCableLength;
        }

        return result.Valid;
    }
}
