/*
 * Holds the 24 V DC link view result: consumers grouped in rows, plus bridge info keyed by string.
 * Clone reuses both immutable collections instead of copying them.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;

public sealed class GetDcLink24VViewDataResult :
    ICloneable<GetDcLink24VViewDataResult>,
    IEquatable<GetDcLink24VViewDataResult>
{
    public required ImmutableArray<ImmutableArray<DcLink24VConsumer>> Items { get; init; }
    public required ImmutableDictionary<string, ConsumerBridgeInfo> ConsumerBridgeInfos { get; init; }

    public GetDcLink24VViewDataResult Clone() => new()
    {
        Items = Items,
        ConsumerBridgeInfos = ConsumerBridgeInfos,
    };


    public override bool Equals(object? obj) => Equals(obj as GetDcLink24VViewDataResult);

    public bool Equals(GetDcLink24VViewDataResult? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Outer rows are compared with ImmutableArray's own equality, which checks for the same
        // underlying array rather than equal contents. The dictionaries are compared as ordered
        // key-value sequences.
        return other is not null &&
               Items.SequenceEqual(other.Items) &&
               ConsumerBridgeInfos.SequenceEqual(other.ConsumerBridgeInfos);
    }

    public override int GetHashCode()
    {
        var h = new HashCode();
        h.Add(Items.GetEnumerableHashCode());
        h.Add(ConsumerBridgeInfos.GetEnumerableHashCode());
        return h.ToHashCode();
    }
}
