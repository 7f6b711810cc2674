/*
 * Carries an id and an array of link items with value equality: two instances match when their ids
 * are equal and their items are equal in order, and the hash is built from the same two parts.
 */
using System.Linq;

namespace Shared.Common.DomainModel.Commons.DriveCliq.Dto;

/// <summary>
/// DTO for Commons.
/// </summary>
public sealed record DcLinkForDQ : ICloneable<DcLinkForDQ>
{
    public string Id { get; init; }

    public DcLinkItemForDQ[] Arrangement { get; init; }

    public DcLinkForDQ()
    {
        Arrangement = [];
    }

    public DcLinkForDQ(DcLinkForDQ other)
    {
        Id = other?.Id;
        // A null source leaves both Id and Arrangement null, unlike the parameterless
        // constructor's empty array.
        Arrangement = other?.Arrangement?.CloneEnumerable()?.ToArray();
    }

    /// <inheritdoc/>
    DcLinkForDQ ICloneable<DcLinkForDQ>.Clone()
    {
        // The `with` expression runs the copy constructor above, so the clone gets a newly built
        // Arrangement array.
        return this with { };
    }

    /// <inheritdoc/>
    public bool Equals(DcLinkForDQ other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null
            && Id == other.Id
            && Arrangement.SequenceEqualSafe(other.Arrangement);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return System.HashCode.Combine(Id, Arrangement.GetEnumerableHashCode());
    }
}
