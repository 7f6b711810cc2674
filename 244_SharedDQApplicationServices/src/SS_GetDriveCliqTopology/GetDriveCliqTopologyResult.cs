using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;

public sealed class GetDriveCliqTopologyResult : ICloneable<GetDriveCliqTopologyResult>, IEquatable<GetDriveCliqTopologyResult>
{
    /// <summary>
    /// Both parts start as empty objects, so an empty result never exposes null Availability or
    /// Topology.
    /// </summary>
    public GetDriveCliqTopologyResult()
    {
        Availability = new DqTopologyAvailabilityData();
        Topology = new DQTopologyData();
    }

    /// <summary>
    ///     Gets the availability data of the topology.
    /// </summary>
    public DqTopologyAvailabilityData Availability { get; init; }

    /// <summary>
    ///     Gets the DriveCliq topology.
    /// </summary>
    public DQTopologyData Topology { get; init; }

    /// <summary>
    ///     Clone the object.
    /// </summary>
    /// <returns>A clone of the object.</returns>
    public GetDriveCliqTopologyResult Clone()
    {
        // Each part is cloned through CloneSafe, so changing the clone does not affect this
        // result.
        return new GetDriveCliqTopologyResult
        {
            Availability = Availability.CloneSafe(),
            Topology = Topology.CloneSafe(),
        };
    }

    /// <summary>
    ///     Determines whether the specified Object is equal to the current Object.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || Equals(obj as GetDriveCliqTopologyResult);
    }

    /// <summary>
    ///     Determines whether the specified GetDriveCliqTopologyResult is equal to the current Object.
    /// </summary>
    public bool Equals(GetDriveCliqTopologyResult? other)
    {
        // Equality compares both parts with their default comparers, matching the pair hashed in
        // GetHashCode.
        return other is not null
               && EqualityComparer<DqTopologyAvailabilityData>.Default.Equals(Availability, other.Availability)
               && EqualityComparer<DQTopologyData>.Default.Equals(Topology, other.Topology);
    }

    /// <summary>
    ///     Serves as the default hash function.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(Availability, Topology);
    }
}
