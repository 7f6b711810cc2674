/*
 * Immutable set of five optional frequencies: output frequencies at maximum and continuous speed
 * and three pulse frequency values, with value equality and cloning. Nothing is computed here; the
 * values arrive as constructor arguments and are only stored, compared and copied.
 */
using Compare = Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.Common;

/// <summary>
/// The constructor parameters follow the property order, and Clone passes the properties
/// positionally in that same order; since all five share the type double?, a swapped pair would
/// still compile.
/// </summary>
public class Frequencies(
    double? outputFrequencyAtMaxSpeed,
    double? outputFrequencyAtContinuousSpeed,
    double? minimumPermissiblePulseFrequency,
    double? minimumRequiredPulseFrequency,
    double? selectedPulseFrequency
   ) : EqualityComparerBase<Frequencies>, ICloneable<Frequencies>
{
    public double? OutputFrequencyMax { get; } = outputFrequencyAtMaxSpeed;
    public double? OutputFrequencyContinuous { get; } = outputFrequencyAtContinuousSpeed;
    public double? MinimumPermissiblePulseFrequency { get; } = minimumPermissiblePulseFrequency;
    public double? MinimumRequiredPulseFrequency { get; } = minimumRequiredPulseFrequency;
    public double? SelectedPulseFrequency { get; } = selectedPulseFrequency;

    public Frequencies Clone() => new(OutputFrequencyMax, OutputFrequencyContinuous,
        MinimumPermissiblePulseFrequency, MinimumRequiredPulseFrequency, SelectedPulseFrequency);

    public override bool Equals(object? obj)
    {
        // The type pattern also rejects null, so no separate null check is needed; each frequency
        // is then compared through Compare.Double.IsEqual and the first mismatch returns false.
        if (obj is not Frequencies other) return false;
        if (!Compare.Double.IsEqual(OutputFrequencyMax, other.OutputFrequencyMax)) return false;
        if (!Compare.Double.IsEqual(OutputFrequencyContinuous, other.OutputFrequencyContinuous)) return false;
        if (!Compare.Double.IsEqual(MinimumPermissiblePulseFrequency, other.MinimumPermissiblePulseFrequency))
            return false;
        if (!Compare.Double.IsEqual(MinimumRequiredPulseFrequency, other.MinimumRequiredPulseFrequency)) return false;
        if (!Compare.Double.IsEqual(SelectedPulseFrequency, other.SelectedPulseFrequency)) return false;
        return true;
    }

    public override int GetHashCode() => HashCode.Combine(OutputFrequencyMax, OutputFrequencyContinuous,
        MinimumPermissiblePulseFrequency, MinimumRequiredPulseFrequency, SelectedPulseFrequency);
}
