/*
 * Carries the connections to update after cable recommendation. Clone, Equals and GetHashCode all
 * work from that one collection, so copies compare equal to their source.
 */
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;

public sealed class GetRecommendedDQCablesResult : ICloneable<GetRecommendedDQCablesResult>, IEquatable<GetRecommendedDQCablesResult>
{
	/// <summary>
	/// Starts with an empty array rather than null, so a fresh result reads as no updates.
	/// </summary>
	public GetRecommendedDQCablesResult()
	{
		UpdatedConnections = Array.Empty<DriveCliqConnection>();
	}

	public GetRecommendedDQCablesResult(IEnumerable<DriveCliqConnection> updatedConnections)
	{
		UpdatedConnections = updatedConnections;
	}

	/// <summary>
	/// Enumeration of connections, that are to be updated, based on the determined recommended DQ cables.
	/// </summary>
	public IEnumerable<DriveCliqConnection> UpdatedConnections { get; init; }

	public GetRecommendedDQCablesResult Clone()
	{
		// Sets the copy through the initializer. ToArray gives it its own array instead of sharing
		// the original sequence.
		return new GetRecommendedDQCablesResult
		{
			UpdatedConnections = UpdatedConnections.CloneEnumerable().ToArray()
		};
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as GetRecommendedDQCablesResult);
	}

	public bool Equals(GetRecommendedDQCablesResult? other)
	{
		if (ReferenceEquals(this, other)) return true;
		if (other is null) return false;

		// Both results must hold matching connection sequences; the collection instances need not
		// be the same.
		return UpdatedConnections.SequenceEqualSafe(other.UpdatedConnections);
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(UpdatedConnections.GetEnumerableHashCode());
	}
}
