/*
 * Bundles the inputs for generating a DriveCliq topology: the endpoints, the connections that
 * already exist, and two providers, each exposed as a read-only property. Clone copies the
 * collections into new arrays through CloneEnumerable and copies the providers through CloneSafe.
 * Equals and GetHashCode treat two inputs as equal by their contents rather than by reference.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;

public sealed class GenerateDriveCliqTopologyInput(
    IEnumerable<DriveCliqEndpoint> endpoints,
    IReadOnlyList<DriveCliqConnection> existingConnections,
    IDQArrangementInfoProvider arrangementInfoProvider,
    ICableProvider cableProvider)
    : ICloneable<GenerateDriveCliqTopologyInput>, IEquatable<GenerateDriveCliqTopologyInput>
{
    public IEnumerable<DriveCliqEndpoint> Endpoints
    {
        get;
    } = endpoints;

    public IReadOnlyList<DriveCliqConnection> ExistingConnections
    {
        get;
    } = existingConnections;

    public IDQArrangementInfoProvider ArrangementInfoProvider
    {
        get;
    } = arrangementInfoProvider;
    
    public ICableProvider CableProvider
    {
        get;
    } = cableProvider;

    /// <summary>
    /// If CloneEnumerable returns null, the ?. hands null to the constructor, so a clone can carry
    /// null collections instead of throwing.
    /// </summary>
    public GenerateDriveCliqTopologyInput Clone()
        => new
        (
            Endpoints.CloneEnumerable()?.ToArray(),
            ExistingConnections.CloneEnumerable()?.ToArray(),
            ArrangementInfoProvider.CloneSafe(),
            CableProvider.CloneSafe()
        );

    public override bool Equals(object? obj)
    => Equals(obj as GenerateDriveCliqTopologyInput);

    public bool Equals(GenerateDriveCliqTopologyInput? other)
    {
        if (ReferenceEquals(this, other))
            return true;

        if (other is null)
            return false;

        // Collections are compared in order, so the same endpoints in a different order make two
        // inputs unequal. Providers are compared through the default comparer, which uses their
        // own Equals.
        return
            Endpoints.SequenceEqualSafe(other.Endpoints)
            && ExistingConnections.SequenceEqualSafe(other.ExistingConnections)
            && EqualityComparer<IDQArrangementInfoProvider>.Default.Equals(ArrangementInfoProvider, other.ArrangementInfoProvider)
            && EqualityComparer<ICableProvider?>.Default.Equals(CableProvider, other.CableProvider);
    }

    /// <summary>
    /// Hashes the same four parts that Equals compares, so equal inputs get equal hash codes.
    /// </summary>
    public override int GetHashCode()
    => HashCode.Combine
    (
        Endpoints.GetEnumerableHashCode(),
        ExistingConnections.GetEnumerableHashCode(),
        ArrangementInfoProvider,
        CableProvider
    );
}
