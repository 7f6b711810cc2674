/*
 * Holds the outcome of topology validation: availability data and the topology data. Clone copies
 * both parts, and Equals and GetHashCode combine them, so a result matches another only when both
 * parts agree.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;

public sealed class ValidateDriveCliqTopologyResult : ICloneable<ValidateDriveCliqTopologyResult>, IEquatable<ValidateDriveCliqTopologyResult>
{
	/// <summary>
	/// Fills both parts with new, empty instances, so a fresh result never holds nulls.
	/// </summary>
	public ValidateDriveCliqTopologyResult()
	{
		Availability = new DqTopologyAvailabilityData();
		Topology = new DQTopologyData();
	}

	public DqTopologyAvailabilityData Availability { get; init; }
	public DQTopologyData Topology { get; init; }

	public ValidateDriveCliqTopologyResult Clone()
	{
		// Each part is copied on its own, so the clone does not share availability or topology
		// objects with the source.
		return new ValidateDriveCliqTopologyResult
		{
			Availability = Availability.CloneSafe(),
			Topology = Topology.CloneSafe(),
		};
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as ValidateDriveCliqTopologyResult);
	}

	public bool Equals(ValidateDriveCliqTopologyResult? other)
	{
		if (ReferenceEquals(this, other)) return true;
		if (other is null) return false;

		// Availability is checked first and topology only if it matches; each uses its type's own
		// Equals.
		return EqualityComparer<DqTopologyAvailabilityData>.Default.Equals(Availability, other.Availability) &&
			EqualityComparer<DQTopologyData>.Default.Equals(Topology, other.Topology);
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(Availability, Topology);
	}
}
