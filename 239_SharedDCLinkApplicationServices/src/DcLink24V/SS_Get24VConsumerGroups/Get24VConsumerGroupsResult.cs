/*
 * Returns the 24 V consumer groups as an ordered immutable array. Two results are equal when their
 * consumers match element by element.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;

public sealed class Get24VConsumerGroupsResult : ICloneable<Get24VConsumerGroupsResult>, IEquatable<Get24VConsumerGroupsResult>
{
    public required ImmutableArray<DcLink24VConsumer> Consumers { get; init; }

    public Get24VConsumerGroupsResult Clone() => new Get24VConsumerGroupsResult { Consumers = Consumers };

    public override bool Equals(object obj) => Equals(obj as Get24VConsumerGroupsResult);

    public bool Equals(Get24VConsumerGroupsResult other) => other != null && Consumers.SequenceEqual(other.Consumers);

    /// <summary>
    /// HashCode.Combine over the single enumerable hash keeps hashing in line with the
    /// SequenceEqual-based Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Consumers.GetEnumerableHashCode());
};
