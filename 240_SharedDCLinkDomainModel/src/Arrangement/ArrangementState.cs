/*
 * Holds one snapshot of the arrangement as a record with init-only members: item rows, the
 * selection, and flags for power components, reinforced bridges and order data. The handwritten
 * copy constructor deep-copies the mutable parts. Since a with expression on a record runs the
 * copy constructor, Clone yields an independent copy. Equals and GetHashCode compare the nested
 * item rows by content.
 */
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed record ArrangementState : ICloneable<ArrangementState>
{
    public IReadOnlyList<IReadOnlyList<ArrangementItem>> Items { get; init; } =
        Array.Empty<IReadOnlyList<ArrangementItem>>();

    public SelectionInfo? Selection { get; init; } = null;

    public bool HasConfiguredPowerComponent { get; init; } = false;

    public ReinforcedBridgesState ReinforcedBridges { get; init; } = new();

    public bool HasOrderData { get; init; } = false;

    public ArrangementState()
    {
    }

    public ArrangementState(ArrangementState other)
    {
        // Each row is cloned item by item and materialized into an array, so the copy shares no
        // list or item with the source.
        this.Items = other.Items.CloneEnumerable(x => x.CloneEnumerable().ToArray()).ToArray();
        // SelectionInfo is copied with an empty with expression, which gives a new record carrying
        // the same member values.
        this.Selection = other.Selection is not null ? other.Selection with { } : null;
        this.HasConfiguredPowerComponent = other.HasConfiguredPowerComponent;
        this.ReinforcedBridges = other.ReinforcedBridges.CloneSafe<ReinforcedBridgesState>();
        this.HasOrderData = other.HasOrderData;
    }

    ArrangementState ICloneable<ArrangementState>.Clone()
    {
        // The empty with expression runs the copy constructor above, so the returned clone is
        // deep.
        return this with { };
    }

    // Overwrite the compiler-generated members to implement a custom, deep-equality check of the arrangement items list
    public bool Equals(ArrangementState? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The item rows are compared in order, with each row compared as a sequence. Two states
        // with the same items arranged in different rows are therefore unequal.
        return other is not null
               && this.Items.SequenceEqual(other.Items, new SequenceEqualityComparer<ArrangementItem>())
               && EqualityComparer<SelectionInfo?>.Default.Equals(this.Selection, other.Selection)
               && this.HasConfiguredPowerComponent == other.HasConfiguredPowerComponent
               && EqualityComparer<ReinforcedBridgesState>.Default.Equals(this.ReinforcedBridges, other.ReinforcedBridges)
               && this.HasOrderData == other.HasOrderData;
    }

    // Overwrite the compiler-generated members to implement a custom hash-code computation of the arrangement items list
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        // Hashes each row's items, then hashes the sequence of row hashes. This matches the
        // content-based comparison in Equals.
        hashCode.Add(this.Items.GetEnumerableHashCode(x => x.GetEnumerableHashCode()));
        hashCode.Add(this.Selection);
        hashCode.Add(this.HasConfiguredPowerComponent);
        hashCode.Add(this.ReinforcedBridges);
        hashCode.Add(this.HasOrderData);
        return hashCode.ToHashCode();
    }
}
