/*
 * Bundles the inputs of the bridge consumer-grouping step: the consumers, a twin bridge id and a
 * merge flag. Equality and hashing cover all three, and Clone passes each value through unchanged.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges;

public sealed class CreateConsumerGroupsFor24VBridgesInput : ICloneable<CreateConsumerGroupsFor24VBridgesInput>, IEquatable<CreateConsumerGroupsFor24VBridgesInput>
{
    public required ImmutableArray<DcLink24VConsumer> Consumers { get; init; }
    public required TwinBridgeId TwinBridgeId { get; init; }
    public required bool IsMerge { get; init; }

    public CreateConsumerGroupsFor24VBridgesInput Clone() => new()
    {
        Consumers = Consumers,
        TwinBridgeId = TwinBridgeId,
        IsMerge = IsMerge
    };

    public override bool Equals(object obj) => Equals(obj as CreateConsumerGroupsFor24VBridgesInput);

    public bool Equals(CreateConsumerGroupsFor24VBridgesInput other)
    {
        if (ReferenceEquals(this, other)) return true;

        // Two inputs are equal only when the consumer sequences match in order and both
        // TwinBridgeId and IsMerge agree, so flipping IsMerge alone makes them unequal.
        return other != null &&
            Consumers.SequenceEqual(other.Consumers) &&
            TwinBridgeId == other.TwinBridgeId &&
            IsMerge == other.IsMerge;
    }

    public override int GetHashCode() => HashCode.Combine(Consumers.GetEnumerableHashCode(), TwinBridgeId, IsMerge);
}
