/*
 * Adds the settings that differ per standard to the shared cable dimensioning arguments. The IEC
 * variant carries a numeric minimum cross section and a fused flag, and passes the startup I2t
 * factor through to the base. The UL variant carries a UlCrossSection minimum and always passes
 * null for that factor. Each variant builds its debug text by joining its own fields with the base
 * dump.
 */
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// Arguments for cable dimensioning calculation
/// </summary>
public class CableDimensioningArgsIec : CableDimensioningArgs
{
    public double MinimumCrossSection { get; set; }

    public bool IsFused { get; }

    public CableDimensioningArgsIec(IReadOnlyCollection<CableSectionSpecificArgsIec> sectionsSpecificArgs,
        double minimumCrossSection,
        double maxShortCircuitCurrent,
        int frequency,
        int feederRatedVoltage,
        PoleCount poleCountOfLoad,
        double deltaU,
        double shortCircuitTripCurrent,
        bool isFused,
        double i2tFactor,
        double? i2tFactorStartupCondition)
        : base(sectionsSpecificArgs, maxShortCircuitCurrent, frequency, feederRatedVoltage,
            poleCountOfLoad, deltaU, shortCircuitTripCurrent, i2tFactor, i2tFactorStartupCondition)
    {
        IsFused = isFused;
        MinimumCrossSection = minimumCrossSection;
    }

    public override string ToString()
    {
        return GetDebugString();
    }

    /// <summary>
    /// This method hides the base method rather than overriding it, so a caller holding a
    /// CableDimensioningArgs reference gets only the base text; ToString routes to this version.
    /// </summary>
    public string GetDebugString()
    {
        var sb = new StringBuilder($"MinCross: ({MinimumCrossSection}, ");
        sb.Append($"IsFused: ({IsFused}, ");
        sb.Append(base.GetDebugString());

        return sb.ToString();
    }
}

public class CableDimensioningArgsUl : CableDimensioningArgs
{
    public UlCrossSection MinimumCrossSection { get; set; }

    /// <summary>
    /// The base startup I2t factor is always null here, so I2t_Factor_StartupConditionStep has no
    /// value unless it is set afterwards.
    /// </summary>
    public CableDimensioningArgsUl(IReadOnlyCollection<CableSectionSpecificArgsIec> sectionsSpecificArgs,
        UlCrossSection minimumCrossSection,
        double maxShortCircuitCurrent,
        int frequency,
        int feederRatedVoltage,
        PoleCount poleCountOfLoad,
        double deltaU,
        double shortCircuitTripCurrent,
        double i2tFactor)
        : base(sectionsSpecificArgs, maxShortCircuitCurrent, frequency, feederRatedVoltage,
            poleCountOfLoad, deltaU, shortCircuitTripCurrent, i2tFactor, null)
    {
        MinimumCrossSection = minimumCrossSection;
    }

    /// <summary>
    /// Appends the UL field after the base dump, the reverse of the IEC order, where the own fields
    /// come first.
    /// </summary>
    public string GetDebugString()
    {
        var sb = new StringBuilder(base.GetDebugString());
        sb.Append("UL:");
        sb.Append($"{nameof(MinimumCrossSection)}: ({MinimumCrossSection}");

        return sb.ToString();
    }
}
