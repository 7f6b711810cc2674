/*
 * Holds one computed number, the needed bridges pack count, set once through init. Clone makes a
 * new instance with the same count, and equality compares that count.
 */
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed class ValidationValues : ICloneable<ValidationValues>, IEquatable<ValidationValues>
{
    public int NeededBridgesPackCount
    {
        get; init;
    }

    public ValidationValues Clone()
    {
        return new ValidationValues
        {
            NeededBridgesPackCount = NeededBridgesPackCount
        };
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ValidationValues);
    }

    public bool Equals(ValidationValues? other)
    {
        // The same reference is equal at once; null is never equal.
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;

        return NeededBridgesPackCount == other.NeededBridgesPackCount;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(NeededBridgesPackCount);
    }
}
