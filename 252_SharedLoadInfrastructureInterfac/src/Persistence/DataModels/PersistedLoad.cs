/*
 * Holds the stored form of a load: a name, its ordered segments and significance entries, plus
 * motor-side inertia, brake friction and a brake flag. Equality and hashing are written by hand so
 * the two lists are compared by content.
 */
using Shared.Common.DomainModel;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

public sealed record PersistedLoad
{
    public string LoadName { get; init; } = string.Empty;

    public List<PersistedLoadSegment> LoadSegments { get; init; } = [];

    public List<LoadCycle.PersistedSignificances> Significances { get; init; } = [];

    public double AdditionalInertiaMotorSide { get; init; }

    public int FrictionInBreak { get; init; }

    public bool HasBrakeOn { get; init; }

    /// <summary>
    /// The record's generated equality would compare the List properties by reference, so this
    /// version compares them with SequenceEqualSafe and the other fields by value.
    /// </summary>
    public bool Equals(PersistedLoad? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        return LoadName == other.LoadName
               && LoadSegments.SequenceEqualSafe(other.LoadSegments)
               && Significances.SequenceEqualSafe(other.Significances)
               && AdditionalInertiaMotorSide == other.AdditionalInertiaMotorSide
               && FrictionInBreak == other.FrictionInBreak
               && HasBrakeOn == other.HasBrakeOn;
    }

    /// <summary>
    /// Must agree with Equals: each list adds GetEnumerableHashCode instead of its own reference
    /// hash, so a field added to one method belongs in the other.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(LoadName);
        hashCode.Add(LoadSegments.GetEnumerableHashCode());
        hashCode.Add(Significances.GetEnumerableHashCode());
        hashCode.Add(AdditionalInertiaMotorSide);
        hashCode.Add(FrictionInBreak);
        hashCode.Add(HasBrakeOn);
        return hashCode.ToHashCode();
    }
}
