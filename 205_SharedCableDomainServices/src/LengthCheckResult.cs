/*
 * Immutable result of a cable length check. It holds the permissible length, the length chosen for
 * each cable variant, the physical and effective lengths, and the validation outcome, with value
 * equality, hashing and cloning.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices;

public class LengthCheckResult : EqualityComparerBase<LengthCheckResult>, ICloneable<LengthCheckResult>
{
    private readonly SZDouble? _permissibleCableLength;

    public LengthCheckResult(
        SZDouble? permissibleCableLength,
        IReadOnlyList<(CableVariant cableType, SZDouble length)> selectedCableLengths,
        double physicalLength,
        double effectiveLength,
        ValidationResult checkResult)
    {
        _permissibleCableLength = permissibleCableLength;
        SelectedCableLengths = selectedCableLengths;
        PhysicalLength = physicalLength;
        EffectiveLength = effectiveLength;
        CheckResult = checkResult;
    }

    /// <summary>
    /// Empty result for use before any check: no permissible length, an empty list, zero lengths
    /// and an Unknown outcome.
    /// </summary>
    public LengthCheckResult()
    {
        _permissibleCableLength = null;
        SelectedCableLengths = new List<(CableVariant cableType, SZDouble length)>();
        PhysicalLength = 0;
        EffectiveLength = 0;
        CheckResult = ValidationResult.Unknown;
    }

    public SZDouble? PermissibleCableLength => _permissibleCableLength;

    public IReadOnlyList<(CableVariant cableType, SZDouble length)> SelectedCableLengths { get; }

    public double EffectiveLength { get; }

    public double PhysicalLength { get; }

    public ValidationResult CheckResult { get; }

    public LengthCheckResult Clone()
    {
        // The clone shares the same SelectedCableLengths list instance; only the reference is
        // passed on.
        return new LengthCheckResult(
            PermissibleCableLength,
            SelectedCableLengths,
            PhysicalLength,
            EffectiveLength,
            CheckResult);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is null)
        {
            return false;
        }

        if (obj is not LengthCheckResult other)
        {
            return false;
        }

        // Lengths are compared with Compare.Double.IsEqual instead of ==, and the cable list is
        // compared element by element in order, so two results built from equal values count as
        // equal.
        if (!Compare.Double.IsEqual(PermissibleCableLength, other.PermissibleCableLength))
        {
            return false;
        }

        if (!SelectedCableLengths.SequenceEqualSafe(other.SelectedCableLengths))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(PhysicalLength, other.PhysicalLength))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(EffectiveLength, other.EffectiveLength))
        {
            return false;
        }

        if (CheckResult != other.CheckResult)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // The list contributes through GetEnumerableHashCode rather than its reference hash,
        // matching the element-wise comparison in Equals.
        return HashCode.Combine(
            PermissibleCableLength,
            SelectedCableLengths.GetEnumerableHashCode(),
            PhysicalLength, EffectiveLength,
            CheckResult);
    }
}
