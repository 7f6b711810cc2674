/*
 * Carries the consumer list handed to the 24 V group creation step. Two inputs compare and hash
 * alike when they hold the same consumers in the same order.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups;

public sealed class Create24VGroupsInput : ICloneable<Create24VGroupsInput>, IEquatable<Create24VGroupsInput>
{
    public required ImmutableArray<DcLink24VConsumer> Consumers { get; init; }

    /// <summary>
    /// The clone refers to the same immutable consumer contents as the original.
    /// </summary>
    public Create24VGroupsInput Clone() => new() { Consumers = Consumers };

    public override bool Equals(object obj) => Equals(obj as Create24VGroupsInput);

    public bool Equals(Create24VGroupsInput other)
    {
        if (ReferenceEquals(this, other)) return true;

        return other != null && Consumers.SequenceEqual(other.Consumers);
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(Consumers.GetEnumerableHashCode());

        return hashCode.ToHashCode();
    }
}
