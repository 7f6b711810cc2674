/*
 * Holds the request for recommending cables: the endpoints and existing connections of a topology,
 * the IDs of the connections to update, and the cable provider to consult. Clone builds a separate
 * input from copies of all four members. Equals and GetHashCode draw on the same four members,
 * which keeps the two consistent.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;

public sealed class GetRecommendedDQCablesInput : ICloneable<GetRecommendedDQCablesInput>, IEquatable<GetRecommendedDQCablesInput>
{
	/// <summary>
	/// Starts the three collections as empty arrays so callers can enumerate them at once, but
	/// leaves CableProvider null.
	/// </summary>
	public GetRecommendedDQCablesInput()
	{
		Endpoints = Array.Empty<DriveCliqEndpoint>();
		AllConnections = Array.Empty<DriveCliqConnection>();
		ConnectionsToUpdate = Array.Empty<string>();
	}

	/// <summary>
	/// Stores the given references as they are, with no copying or null checks, so a caller's list
	/// stays shared with this input.
	/// </summary>
	public GetRecommendedDQCablesInput(
		IEnumerable<DriveCliqEndpoint> endpoints,
		IEnumerable<DriveCliqConnection> allConnections,
		IEnumerable<string> connectionsToUpdate,
		ICableProvider cableProvider
	)
	{
		Endpoints = endpoints;
		AllConnections = allConnections;
		ConnectionsToUpdate = connectionsToUpdate;
		CableProvider = cableProvider;
	}

	/// <summary>
	/// Collection of all endpoints, that are to be considered when analyzing the drive cliq topology.
	/// </summary>
	public IEnumerable<DriveCliqEndpoint> Endpoints { get; init; }

	/// <summary>
	/// Collection of all existing drive cliq connections.
	/// </summary>
	public IEnumerable<DriveCliqConnection> AllConnections { get; init; }

	/// <summary>
	/// Enumeration of IDs of connections in list AllConnections that have to be updated.
	/// </summary>
	public IEnumerable<string> ConnectionsToUpdate { get; init; }

	public ICableProvider CableProvider { get; init; }

	public GetRecommendedDQCablesInput Clone()
	{
		// The ?. keeps a null collection null in the copy. ToArray turns each cloned sequence into
		// its own array, so the copy does not re-run a lazy source. The strings pass through the
		// identity selector.
		return new GetRecommendedDQCablesInput(
			Endpoints?.CloneEnumerable().ToArray(),
			AllConnections?.CloneEnumerable().ToArray(),
			ConnectionsToUpdate?.CloneEnumerable(x => x).ToArray(),
			CableProvider.CloneSafe()
		);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as GetRecommendedDQCablesInput);
	}

	public bool Equals(GetRecommendedDQCablesInput? other)
	{
		if (ReferenceEquals(this, other)) return true;
		if (other is null) return false;

		// The collection checks run first and stop at the first mismatch; the provider is then
		// compared with its own Equals.
		return Endpoints.SequenceEqualSafe(other.Endpoints) &&
			AllConnections.SequenceEqualSafe(other.AllConnections) &&
			ConnectionsToUpdate.SequenceEqualSafe(other.ConnectionsToUpdate) &&
			EqualityComparer<ICableProvider>.Default.Equals(CableProvider, other.CableProvider);
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(Endpoints.GetEnumerableHashCode(), AllConnections.GetEnumerableHashCode(), ConnectionsToUpdate.GetEnumerableHashCode(), CableProvider);
	}
}
