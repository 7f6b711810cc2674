/*
 * Result of the bridge consumer-grouping step, holding the consumer groups as an immutable array
 * with ordered value equality.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges;

public sealed class CreateConsumerGroupsFor24VBridgesResult : ICloneable<CreateConsumerGroupsFor24VBridgesResult>, IEquatable<CreateConsumerGroupsFor24VBridgesResult>
{
    public required ImmutableArray<DcLink24VConsumer> ConsumerGroups { get; init; }

    public CreateConsumerGroupsFor24VBridgesResult Clone() => new() { ConsumerGroups = ConsumerGroups };

    public override bool Equals(object obj) => Equals(obj as CreateConsumerGroupsFor24VBridgesResult);

    public bool Equals(CreateConsumerGroupsFor24VBridgesResult other)
    {
        if (ReferenceEquals(this, other)) return true;

        return other != null && ConsumerGroups.SequenceEqual(other.ConsumerGroups);
    }

    /// <summary>
    /// GetEnumerableHashCode must yield the same value for sequences that SequenceEqual treats as
    /// equal. Otherwise equal results would land in different hash buckets.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(ConsumerGroups.GetEnumerableHashCode());

        return hashCode.ToHashCode();
    }
}
