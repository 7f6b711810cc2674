/*
 * Holds the consumer groups produced by the 24 V group creation step. Results are compared by
 * element-wise sequence equality, so two results can be checked for sameness.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups;

public sealed class Create24VGroupsResult : ICloneable<Create24VGroupsResult>, IEquatable<Create24VGroupsResult>
{
    public required ImmutableArray<DcLink24VConsumer> ConsumerGroups { get; init; }

    public Create24VGroupsResult Clone() => new() { ConsumerGroups = ConsumerGroups };

    public override bool Equals(object obj) => Equals(obj as Create24VGroupsResult);

    public bool Equals(Create24VGroupsResult other)
    {
        if (ReferenceEquals(this, other)) return true;

        // Order counts: groups [A, B] and [B, A] are not equal. The object overload turns null or
        // another type into null, which returns false here.
        return other != null && ConsumerGroups.SequenceEqual(other.ConsumerGroups);
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(ConsumerGroups.GetEnumerableHashCode());

        return hashCode.ToHashCode();
    }
}
