/*
 * Wraps the topology provider that the DriveCliq topology service queries. Clone copies the
 * provider through CloneSafe. Equals and GetHashCode defer to the provider's own equality and hash
 * code, so two inputs match exactly when their providers do.
 */
using Shared.Common.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;

public sealed class GetDriveCliqTopologyInput : ICloneable<GetDriveCliqTopologyInput>, IEquatable<GetDriveCliqTopologyInput>
{
    /// <summary>
    /// null! only silences the nullable warning. An unset provider stays null, and the service
    /// returns an empty result for it.
    /// </summary>
    public ITopologyProvider TopologyProvider { get; init; } = null!;

    public GetDriveCliqTopologyInput Clone()
    {
        return new GetDriveCliqTopologyInput
        {
            TopologyProvider = TopologyProvider.CloneSafe(),
        };
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || Equals(obj as GetDriveCliqTopologyInput);
    }

    public bool Equals(GetDriveCliqTopologyInput? other)
    {
        return other is not null
               && EqualityComparer<ITopologyProvider>.Default.Equals(TopologyProvider, other.TopologyProvider);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(TopologyProvider);
    }
}
