/*
 * Holds a converter's pulse frequency limits as an immutable object, with each bound an optional
 * SZDouble and two separate flags. Clone hands every member to the constructor. Equals compares
 * each bound with the Significance comparison and the flags exactly, and the hash leaves the CPU
 * limit out.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.Common;

/// <summary>
/// Minimum and maximum pulse frequency limits of a converter: the resulting range, the range of the
/// available frequencies (without configuration), the limits set by options (configuration) and by the CPU,
/// and whether the configuration or the CPU restricted the range.
/// </summary>
public class PulseFrequencyRequirements : EqualityComparerBase<PulseFrequencyRequirements>, ICloneable<PulseFrequencyRequirements>
{
    public SZDouble? MinPulseFrequency { get; }
    public SZDouble? MaxPulseFrequency { get; }
    public SZDouble? MinPulseFrequencyWithoutConfig { get; }
    public SZDouble? MaxPulseFrequencyWithoutConfig { get; }
    public SZDouble? MinPulseFrequencyByConfig { get; }
    public SZDouble? MaxPulseFrequencyByConfig { get; }
    public SZDouble? MaxPulseFrequencyByCpu { get; }
    public bool IsLimitedByConfig { get; }
    public bool IsLimitedByCpu { get; }

    /// <summary>
    /// Values are stored as given: no minimum is checked against its maximum, and the flags are not
    /// derived from the limits.
    /// </summary>
    public PulseFrequencyRequirements(SZDouble? minPulseFrequency, SZDouble? maxPulseFrequency,
        SZDouble? minPulseFrequencyWithoutConfig, SZDouble? maxPulseFrequencyWithoutConfig,
        SZDouble? minPulseFrequencyByConfig, SZDouble? maxPulseFrequencyByConfig, SZDouble? maxPulseFrequencyByCpu,
        bool isLimitedByConfig, bool isLimitedByCpu)
    {
        MinPulseFrequency = minPulseFrequency;
        MaxPulseFrequency = maxPulseFrequency;
        MinPulseFrequencyWithoutConfig = minPulseFrequencyWithoutConfig;
        MaxPulseFrequencyWithoutConfig = maxPulseFrequencyWithoutConfig;
        MinPulseFrequencyByConfig = minPulseFrequencyByConfig;
        MaxPulseFrequencyByConfig = maxPulseFrequencyByConfig;
        MaxPulseFrequencyByCpu = maxPulseFrequencyByCpu;
        IsLimitedByConfig = isLimitedByConfig;
        IsLimitedByCpu = isLimitedByCpu;
    }

    /// <summary>
    /// Every member is passed on unchanged, so the clone has the same limits and flags as the
    /// original.
    /// </summary>
    public PulseFrequencyRequirements Clone() => new(MinPulseFrequency, MaxPulseFrequency,
        MinPulseFrequencyWithoutConfig, MaxPulseFrequencyWithoutConfig, MinPulseFrequencyByConfig,
        MaxPulseFrequencyByConfig, MaxPulseFrequencyByCpu, IsLimitedByConfig, IsLimitedByCpu);

    /// <summary>
    /// Each bound goes through Compare.Double.IsEqual, so equality follows the Significance
    /// comparison rather than exact ==. The two flags must match exactly.
    /// </summary>
    public override bool Equals(object? obj) =>
        obj is PulseFrequencyRequirements other &&
        Compare.Double.IsEqual(MinPulseFrequency, other.MinPulseFrequency) &&
        Compare.Double.IsEqual(MaxPulseFrequency, other.MaxPulseFrequency) &&
        Compare.Double.IsEqual(MinPulseFrequencyWithoutConfig, other.MinPulseFrequencyWithoutConfig) &&
        Compare.Double.IsEqual(MaxPulseFrequencyWithoutConfig, other.MaxPulseFrequencyWithoutConfig) &&
        Compare.Double.IsEqual(MinPulseFrequencyByConfig, other.MinPulseFrequencyByConfig) &&
        Compare.Double.IsEqual(MaxPulseFrequencyByConfig, other.MaxPulseFrequencyByConfig) &&
        Compare.Double.IsEqual(MaxPulseFrequencyByCpu, other.MaxPulseFrequencyByCpu) &&
        IsLimitedByConfig == other.IsLimitedByConfig && IsLimitedByCpu == other.IsLimitedByCpu;

    /// <summary>
    /// MaxPulseFrequencyByCpu is not part of the hash, so requirements that differ only in the CPU
    /// limit share a hash code and Equals tells them apart.
    /// </summary>
    public override int GetHashCode() => System.HashCode.Combine(MinPulseFrequency, MaxPulseFrequency,
        MinPulseFrequencyWithoutConfig, MaxPulseFrequencyWithoutConfig, MinPulseFrequencyByConfig,
        MaxPulseFrequencyByConfig, IsLimitedByConfig, IsLimitedByCpu);
}
