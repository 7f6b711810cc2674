/*
 * Holds one drive topology as endpoints, validated connections and validation flags and values,
 * with value semantics over the sequences. The copy constructor backs cloning, and Equals and
 * GetHashCode compare the sequences element by element.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainModel;

public sealed record DQTopologyData : ICloneable<DQTopologyData>
{
    public IEnumerable<DriveCliqEndpoint> Endpoints { get; init; }

    public IEnumerable<ValidatedDriveCliqConnection> Connections { get; init; }

    public ValidationFlags ValidationFlags { get; init; }

    public ValidationValues ValidationValues { get; init; }

    public DQTopologyData()
    {
        this.Endpoints = [];
        this.Connections = [];
        this.ValidationFlags = new ValidationFlags();
        this.ValidationValues = new ValidationValues();
    }

    public DQTopologyData(DQTopologyData other)
    {
        // Cloned items are materialised into arrays, so the copy doesn't re-run a lazy source; a
        // null other leaves all four properties null.
        this.Endpoints = other?.Endpoints.CloneEnumerable()?.ToArray();
        this.Connections = other?.Connections.CloneEnumerable()?.ToArray();

        this.ValidationFlags = other?.ValidationFlags.CloneSafe();
        this.ValidationValues = other?.ValidationValues.CloneSafe();
    }

    /// <summary>
    /// A with-expression runs the copy constructor above, so clones receive copied collections, not
    /// shared ones.
    /// </summary>
    DQTopologyData ICloneable<DQTopologyData>.Clone() => this with { };

    public bool Equals(DQTopologyData other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // SequenceEqualSafe compares items in order, so two instances holding separate but equal
        // collections are equal.
        return other is not null
            && this.Endpoints.SequenceEqualSafe(other.Endpoints)
            && this.Connections.SequenceEqualSafe(other.Connections)
            && EqualityComparer<ValidationFlags>.Default.Equals(this.ValidationFlags, other.ValidationFlags)
            && EqualityComparer<ValidationValues>.Default.Equals(this.ValidationValues, other.ValidationValues);
    }

    /// <summary>
    /// The sequence contents are hashed, not the collection references, which keeps equal instances
    /// hashing alike.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(
            this.Endpoints.GetEnumerableHashCode(),
            this.Connections.GetEnumerableHashCode(),
            this.ValidationFlags,
            this.ValidationValues);
}
