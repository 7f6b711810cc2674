/*
 * Carries the inputs for building the 24 V DC link view data: arrangement item inputs, order info,
 * DC link data, a flag for power components and optional consumer groups. Clone copies the two
 * sequences through CloneEnumerable. Equality and hashing compare those sequences element by
 * element in order, along with the flag and the groups.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;

public sealed class GetDcLink24VViewDataInput :
    ICloneable<GetDcLink24VViewDataInput>,
    IHasArrangeableItems,
    IEquatable<GetDcLink24VViewDataInput>
{
    public required IEnumerable<ArrangementItemInput> ArrangementItemInputs { get; init; }
    public required IEnumerable<ArrangementOrderData> OrderInfo { get; init; }
    public required DataForDcLink DataForDcLink { get; init; }

    public bool ShowPowerComponents { get; init; } = false;
    /// <summary>
    /// Left default unless set at init, and a default array is distinct from an empty one, so the
    /// equality and hash code below treat it as its own case.
    /// </summary>
    public ImmutableArray<ConsumerGroup> ConsumerGroups { get; init; }

    /// <summary>
    /// DataForDcLink and ConsumerGroups are assigned as they stand, so the clone shares them with
    /// this instance.
    /// </summary>
    public GetDcLink24VViewDataInput Clone() => new()
    {
        ArrangementItemInputs = ArrangementItemInputs.CloneEnumerable(),
        OrderInfo = OrderInfo.CloneEnumerable(),
        DataForDcLink = DataForDcLink,
        ShowPowerComponents = ShowPowerComponents,
        ConsumerGroups = ConsumerGroups,
    };


    public override bool Equals(object? obj) => Equals(obj as GetDcLink24VViewDataInput);

    public bool Equals(GetDcLink24VViewDataInput? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null &&
               ArrangementItemInputs.SequenceEqual(other.ArrangementItemInputs) &&
               OrderInfo.SequenceEqual(other.OrderInfo) &&
               ShowPowerComponents == other.ShowPowerComponents &&
               ConsumerGroups.IsDefault == other.ConsumerGroups.IsDefault &&
               (ConsumerGroups.IsDefault || ConsumerGroups.SequenceEqual(other.ConsumerGroups));
    }

    public override int GetHashCode()
    {
        var h = new HashCode();
        h.Add(ArrangementItemInputs.GetEnumerableHashCode());
        h.Add(OrderInfo.GetEnumerableHashCode());
        h.Add(ShowPowerComponents);
        // Default groups add nothing to the hash, which matches Equals treating any two default
        // arrays as equal.
        if (!ConsumerGroups.IsDefault)
        {
            h.Add(ConsumerGroups.GetEnumerableHashCode());
        }
        return h.ToHashCode();
    }
}
