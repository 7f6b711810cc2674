// Missing class (written from its callers: SafetyValuesService, Persistence, the kernel's users and 276's safety-values dialog):
// the safety values of one device use case, as the dialog enters them and the article stores them as JSON.
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

/// <summary>
/// Inputs and results of one subsystem element under IEC 62061 or ISO 13849-1: the source values
/// the failure rate is calculated from, the architecture, and the PFHd, SIL and PL reached.
/// </summary>
public class SafetyValues : ISafetyValuesBase
{
    public SafetyStandard Norm { get; set; }

    public SubsystemType Subsystem { get; set; }

    /// <summary>
    /// The source value the failure rate is calculated from (B10, MTTFd, λD, PL, SIL ...).
    /// </summary>
    public CalculationFaultrate Calculation { get; set; }

    public ArchitectureIso ArchitectureIso { get; set; }

    public ArchitectureIec ArchitectureIec { get; set; }

    public ArchitecturalConstraints ArchitecturalConstraints { get; set; }

    public string OrderNumber { get; set; }

    public string Manufacturer { get; set; }

    public string Description { get; set; }

    public long B10 { get; set; }

    public long B10D { get; set; }

    public long Mtbf { get; set; }

    public long Mttf { get; set; }

    /// <summary>
    /// Mean time to dangerous failure in years.
    /// </summary>
    public double Mttfd { get; set; }

    /// <summary>
    /// Dangerous failure rate λD per hour.
    /// </summary>
    public double LambdaD { get; set; }

    /// <summary>
    /// Diagnostic coverage in percent.
    /// </summary>
    public double Dc { get; set; }

    public CcfFactors CcfFactor { get; set; }

    public CcfPoints CcfPoints { get; set; }

    public bool WellTriedComponents { get; set; }

    /// <summary>
    /// Ratio of dangerous failures in percent.
    /// </summary>
    public int RatioOfFailures { get; set; }

    public TestingChannelMttfd MttfdOfTestingChannel { get; set; }

    public SafeState SafeStateViaTestingChannel { get; set; }

    /// <summary>
    /// Mission time (proof test interval) T1 in years.
    /// </summary>
    public double T1 { get; set; }

    /// <summary>
    /// Diagnostic test interval: T2 tests per <see cref="T2Frequency"/>.
    /// </summary>
    public double T2 { get; set; }

    public FrequencyTimeSpan T2Frequency { get; set; }

    /// <summary>
    /// Wear-related service life T10D as shown by the dialog.
    /// </summary>
    public string T10d { get; set; }

    [JsonConverter(typeof(JsonPfhdConverter))]
    public Pfhd Pfhd { get; set; } = Pfhd.None;

    public PerformanceLevel Pl { get; set; }

    public SafetyIntegrityLevel Sil { get; set; }

    public DcEstimationSettings? DcEstimationSettings { get; set; }

    public CcfFactorEstimationSettings? CcfFactorEstimationSettings { get; set; }

    public CcfPointsEstimationSettings? CcfPointsEstimationSettings { get; set; }

    /// <summary>
    /// The manufacturer data file the values were taken from; null for values entered by hand.
    /// </summary>
    public string? VdmaDbFileName { get; set; }

    public string? VdmaVersion { get; set; }

    /// <summary>
    /// SIL claim limit (IEC 62061): the SIL that the architecture, the diagnostic coverage, the
    /// well-tried components and the architectural constraints allow; an entered SIL is its own
    /// limit. Values after ISO 13849-1 have none.
    /// </summary>
    public SafetyIntegrityLevel GetSilCl()
    {
        if (Norm != SafetyStandard.Iec62061)
            return SafetyIntegrityLevel.NotApplicable;

        if (Calculation == CalculationFaultrate.Sil)
            return Sil;

        return new CalculationKernel()
            .GetSafetyIntegrityLevel(ArchitecturalConstraints, Percent.FromNumber(Dc), WellTriedComponents, ArchitectureIec)
            .ValueOr(SafetyIntegrityLevel.None);
    }

    /// <summary>
    /// A copy whose estimation settings are copies too, so that editing the copy leaves this one unchanged.
    /// </summary>
    public SafetyValues Clone()
    {
        var clone = (SafetyValues)MemberwiseClone();
        clone.DcEstimationSettings = DcEstimationSettings?.Clone();
        clone.CcfFactorEstimationSettings = CcfFactorEstimationSettings?.Clone();
        clone.CcfPointsEstimationSettings = CcfPointsEstimationSettings?.Clone();
        return clone;
    }
}
