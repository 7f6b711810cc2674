/*
 * Pairs an optional group id with a group type and gives the pair value semantics. Two instances
 * with the same id and type compare and hash equal, so they can be used in sets or as dictionary
 * keys.
 */
namespace Shared.Common.DomainModel.Commons.DriveCliq;

using System.Diagnostics;
using Enums;

/// <summary>
/// Defines grouping types along with a grouping ID
/// </summary>
[DebuggerDisplay("{" + nameof(GroupType) + "} {" + nameof(GroupId) + "}")]
public sealed class EndpointGroupingInfo : ICloneable<EndpointGroupingInfo>, IEquatable<EndpointGroupingInfo>
{
    public string? GroupId { get; init; }

    public EndpointGroupingInfo()
    {
    }

    public EndpointGroupingInfo(string? groupId, EndpointGroupType groupType)
    {
        GroupId = groupId;
        GroupType = groupType;
    }

    public EndpointGroupType GroupType { get; init; }

    public EndpointGroupingInfo Clone()
    {
        return new EndpointGroupingInfo
        {
            GroupId = (string?)GroupId?.Clone(),
            GroupType = this.GroupType
        };
    }

    public override string ToString()
    {
        // A null GroupId yields just a leading space followed by the type.
        return $"{GroupId} {GroupType}";
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as EndpointGroupingInfo);
    }

    public bool Equals(EndpointGroupingInfo? other)
    {
        // The GroupId comparison is ordinal and case-sensitive. A null id equals only another null
        // id.
        return other is not null && GroupId == other.GroupId && GroupType == other.GroupType;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(GroupId, GroupType);
    }
}
